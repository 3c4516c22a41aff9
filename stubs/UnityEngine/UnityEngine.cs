// Stand-in for the Unity engine: only the members that the scripts call. The host (a test or the example)
// plays the engine's part: it builds the objects, sets Time, Input and Application, and sends the messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void DontDestroyOnLoad(Object target)
		{
		}

		/// <summary>
		/// Only a null reference is false here; Unity also treats destroyed objects as false.
		/// </summary>
		public static implicit operator bool(Object exists)
		{
			return (object)exists != null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		/// <summary>
		/// Runs the whole routine at once, ignoring what it yields; Unity resumes it frame by frame
		/// and returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext())
			{
			}
		}
	}

	public class Transform : Component
	{
		public Transform parent;
	}

	public class Collider : Component
	{
	}

	public class GameObject : Object
	{
		public Transform transform;
		List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Call(component, "Awake", null);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
				Call(component, methodName, value);
		}

		static void Call(Component component, string methodName, object value)
		{
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Texture2D : Object
	{
	}

	public class GUISkin : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>
		/// Unlike Unity, which loads project assets of the given type, this reads path plus .txt
		/// from a Resources folder beside the assembly and returns a TextAsset whatever the type,
		/// or null.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogFormat(string format, params object[] args)
		{
			Console.WriteLine(format, args);
		}
	}

	public static class Random
	{
		public static float value { get { return System.Random.Shared.NextSingle(); } }
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public enum KeyCode
	{
		None,
		U
	}

	public static class Input
	{
		public static KeyCode keyDown;

		public static bool GetKeyDown(KeyCode key)
		{
			return key == keyDown;
		}
	}

	public static class Application
	{
		public static string identifier, version;
	}

	public class WWWForm
	{
		List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public byte[] data { get { return new FormUrlEncodedContent(fields).ReadAsByteArrayAsync().Result; } }

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	public class WWW
	{
		static HttpClient client = new HttpClient();
		public string text, error;

		public WWW(string url, WWWForm form) : this(url, form.data)
		{
		}

		/// <summary>
		/// Blocks until the response arrives; Unity's WWW is asynchronous and finishes later.
		/// </summary>
		public WWW(string url, byte[] postData)
		{
			ByteArrayContent content = new ByteArrayContent(postData);
			content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
			try
			{
				HttpResponseMessage response = client.PostAsync(url, content).Result;
				text = response.Content.ReadAsStringAsync().Result;
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception exception)
			{
				error = exception.GetBaseException().Message;
			}
		}
	}

	public class SerializeField : Attribute
	{
	}

	public class RuntimeInitializeOnLoadMethodAttribute : Attribute
	{
	}

	public class PropertyAttribute : Attribute
	{
	}

	public struct Rect
	{
	}

	public class GUIContent
	{
	}

	public static class GUI
	{
		public static bool enabled = true;
	}
}
