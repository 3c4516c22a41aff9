/*
 * xUnit tests that drive the game scripts as the engine would: each builds GameObjects, sets the
 * static Time, Input and Application fields, sends messages by name and asserts on the result.
 * Posts go to a local HttpListener that records each request's path and form fields, and load-time
 * methods are invoked by reflection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using System.Web;
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the engine's static state and the console, run one at a time.
public class Tests
{
	// Receives the posts of a test on 127.0.0.1, as the log server or the Google Form would.
	class Server : IDisposable
	{
		HttpListener listener = new HttpListener();
		public string url = "http://127.0.0.1:" + FreePort() + "/";
		public List<(string path, NameValueCollection form)> posts = new List<(string, NameValueCollection)>();

		public Server()
		{
			listener.Prefixes.Add(url);
			listener.Start();
			// The accept loop runs on a pool thread; once Dispose stops the listener, GetContext
			// throws and the loop ends.
			Task.Run(() =>
			{
				while (true)
				{
					HttpListenerContext context = listener.GetContext();
					string body = new StreamReader(context.Request.InputStream).ReadToEnd();
					posts.Add((context.Request.Url.PathAndQuery, HttpUtility.ParseQueryString(body)));
					// The post is recorded before the response is closed, and the stub WWW waits
					// for that response, so the test's next assertion already sees it.
					context.Response.Close();
				}
			});
		}

		public void Dispose()
		{
			listener.Stop();
		}
	}

	static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	static void CallOnLoad(Type type)
	{
		// Single throws unless the type has exactly one static non-public method marked for load,
		// so a public or a second such method fails the test.
		type.GetMethods(BindingFlags.Static | BindingFlags.NonPublic).Single(method => method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))).Invoke(null, null);
	}

	[Fact]
	public void LoadBVCReadsTheShippedBuildVersionCode()
	{
		CallOnLoad(typeof(ReadLoadBVC));
		Assert.Equal("1", ReadLoadBVC.BVC);
	}

	[Fact]
	public void RunPlayerAIStartsThePersistentPlayerAI()
	{
		// Instance is static and shared by every test, so it is cleared before the load method
		// runs.
		SendToGoogle.Instance = null;
		CallOnLoad(typeof(LorvitorInitializePlayerAI));
		Assert.NotNull(SendToGoogle.Instance.GetComponent<AIPlayerPersistent>());
	}

	[Fact]
	public void TriggerCellsFillAndClearTheDetectionGrid()
	{
		AIPlayer player = new GameObject("Player").AddComponent<AIPlayer>();
		// Cell GridObj2 sits under Grid under Player; the test expects its triggers to fill and
		// clear slot 2, the last of three.
		player.detectionArray = new GameObject[3];
		GameObject grid = new GameObject("Grid");
		grid.transform.parent = player.transform;
		GameObject cell = new GameObject("GridObj2");
		cell.transform.parent = grid.transform;
		cell.AddComponent<GridObjectController>();
		Collider visitor = new GameObject("Visitor").AddComponent<Collider>();

		cell.SendMessage("OnTriggerEnter", visitor);
		Assert.Same(visitor.gameObject, player.detectionArray[2]);
		cell.SendMessage("OnTriggerExit", visitor);
		Assert.Null(player.detectionArray[2]);
	}

	[Fact]
	public void SendLogPostsTheLogAndLogsAFailedPost()
	{
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		SendLog sendLog = new GameObject("Logger").AddComponent<SendLog>();
		sendLog.log = "level done";
		using (Server server = new Server())
		{
			sendLog.postDataURL = server.url + "WriteLog.php";
			sendLog.gameObject.SendMessage("Start");
			Assert.StartsWith("/WriteLog.php?var=", server.posts.Single().path);
			Assert.Equal("level done", server.posts.Single().form["action"]);
		}
		Assert.DoesNotContain("There was an error", output.ToString());

		// The using block has stopped the listener, so this post fails and its error must reach
		// the captured console output.
		sendLog.SendPlayerAILog();
		Assert.Contains("There was an error saving data: ", output.ToString());
	}

	[Fact]
	public void SendToGoogleSendsOncePerTwoSecondsAndOnTheUKey()
	{
		using Server server = new Server();
		Application.identifier = "com.example.game";
		Application.version = "1.2";
		SendToGoogle google = new GameObject("PlayerAI").AddComponent<SendToGoogle>();
		// The private BASE_URL field is pointed at the local server's formResponse path.
		typeof(SendToGoogle).GetField("BASE_URL", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(google, server.url + "formResponse");
		string[] values = Enumerable.Range(1, 21).Select(i => "value " + i).ToArray();

		// values is a string[], which Invoke takes as its object[] argument list, so the 21
		// strings become SetData's 21 arguments; this first call is expected to post at once.
		typeof(SendToGoogle).GetMethod("SetData").Invoke(google, values);
		NameValueCollection form = server.posts.Single().form;
		Assert.Equal("/formResponse", server.posts[0].path);
		// 24 fields: the 21 values plus identifier, version and build version code.
		Assert.Equal(24, form.Count);
		Assert.Equal("com.example.game", form["entry.643253983"]);
		Assert.Equal("1.2", form["entry.1536995864"]);
		Assert.Equal(ReadLoadBVC.BVC, form["entry.728566669"]);
		Assert.Equal("value 1", form["entry.1891192937"]);
		Assert.Equal("value 21", form["entry.1856912743"]);

		// After this SetData and an Update at 1.5 s with U down, one post is still expected; the
		// next Update, at 3 s in total, must give the second.
		typeof(SendToGoogle).GetMethod("SetData").Invoke(google, values);
		Time.deltaTime = 1.5f;
		Input.keyDown = KeyCode.U;
		google.gameObject.SendMessage("Update");
		Assert.Single(server.posts);
		google.gameObject.SendMessage("Update");
		// Input is static, so the key is released for later tests.
		Input.keyDown = KeyCode.None;
		Assert.Equal(2, server.posts.Count);
	}

	[Fact]
	public void MultiKeyDictionaryFindsValuesByBothKeys()
	{
		MultiKeyDictionary<string, int, string> dictionary = new MultiKeyDictionary<string, int, string>();
		// Assigning through the first key's indexer on an empty dictionary is expected to create
		// the inner map for "a".
		dictionary["a"][1] = "one";
		Assert.True(dictionary.ContainsKey("a", 1));
		Assert.False(dictionary.ContainsKey("a", 2));
		Assert.False(dictionary.ContainsKey("b", 1));
	}
}
