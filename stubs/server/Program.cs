/*
 * Stand-in for the game's remote-settings and stats servers, on 127.0.0.1 only (port from the
 * first argument, default 8765). A request with a "d" value is a stats post: it is printed and
 * answered "ok"; a POST is printed and answered "ok"; any other request gets the settings JSON
 * file (second argument, default stubs/settings.json), read again for each request.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

public static class Program
{
	public static void Main(string[] args)
	{
		string port = args.Length > 0 ? args[0] : "8765";
		string settings = args.Length > 1 ? args[1] : "stubs/settings.json";

		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("server stand-in on http://127.0.0.1:" + port);

		while (true)
		{
			HttpListenerContext ctx = listener.GetContext();
			HttpListenerRequest req = ctx.Request;
			string reply;

			if (req.QueryString["d"] != null)
			{
				Console.WriteLine("stats d=" + req.QueryString["d"]);
				reply = "ok";
			}
			else if (req.HttpMethod == "POST")
			{
				Console.WriteLine("post " + req.Url.PathAndQuery + " " + new StreamReader(req.InputStream).ReadToEnd());
				reply = "ok";
			}
			else
			{
				reply = File.ReadAllText(settings);
			}

			byte[] body = Encoding.UTF8.GetBytes(reply);
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}
	}
}
