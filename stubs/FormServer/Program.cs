// Stand-in for the game's log server (WriteLog.php) and the Google Form: prints each request's path and query
// and its form fields, one a line, and answers 200 with the body it received.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

HttpListener listener = new HttpListener();
listener.Prefixes.Add(args.Length > 0 ? args[0] : "http://127.0.0.1:8085/");
listener.Start();
Console.WriteLine("Listening on " + string.Join(" ", listener.Prefixes));
while (true)
{
	HttpListenerContext context = listener.GetContext();
	string body = new StreamReader(context.Request.InputStream).ReadToEnd();
	Console.WriteLine(context.Request.Url.PathAndQuery);
	NameValueCollection form = HttpUtility.ParseQueryString(body);
	foreach (string field in form)
		Console.WriteLine("\t" + field + " = " + form[field]);
	context.Response.Close(Encoding.UTF8.GetBytes(body), false);
}
