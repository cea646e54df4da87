// Stand-in for the game's ad and analytics server: HTTP on 127.0.0.1. It answers the placement
// rules (/apps/data/) and the banner and interstitial list (/banners/app/) from the XML files kept
// beside it, serves a blank image for any image path, and prints every click report
// (/apps/click/) and analytics event (/apps/event/) that reaches it.
// Usage: dotnet run --project stubs/AdServer [port]   (default 8642)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public static class AdServer
{
	public static void Main(string[] args) {
		int port = args.Length > 0 ? int.Parse(args[0]) : 8642;
		HttpListener listener = Start(port, AppContext.BaseDirectory, Console.Out);
		Console.WriteLine("Ad server stand-in on http://127.0.0.1:" + port + "/");
		while (listener.IsListening) Thread.Sleep(1000);
	}

	/// <summary>Serves on the port from a background thread until the listener is stopped.</summary>
	public static HttpListener Start(int port, string folder, TextWriter output) {
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(() => {
			while (listener.IsListening) {
				HttpListenerContext context;
				try { context = listener.GetContext(); } catch (Exception) { return; }
				try { Answer(context, folder, output); } catch (Exception e) { output.WriteLine("error: " + e.Message); }
			}
		}) { IsBackground = true }.Start();
		return listener;
	}

	static void Answer(HttpListenerContext context, string folder, TextWriter output) {
		string path = context.Request.Url.AbsolutePath;
		byte[] body;
		string type = "text/xml";
		if (path.StartsWith("/apps/data")) {
			body = File.ReadAllBytes(Path.Combine(folder, "placements.xml"));
		} else if (path.StartsWith("/banners/app")) {
			body = File.ReadAllBytes(Path.Combine(folder, "banners.xml"));
		} else if (path.StartsWith("/apps/click") || path.StartsWith("/apps/event")) {
			lock (output) output.WriteLine((path.StartsWith("/apps/click") ? "click " : "event ") + context.Request.Url.Query);
			body = Encoding.UTF8.GetBytes("OK");
			type = "text/plain";
		} else if (path.EndsWith(".png") || path.EndsWith(".jpg")) {
			body = BlankImage;
			type = "image/png";
		} else {
			context.Response.StatusCode = 404;
			body = Encoding.UTF8.GetBytes("not found");
			type = "text/plain";
		}
		context.Response.ContentType = type;
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}

	// A 1x1 transparent PNG.
	static readonly byte[] BlankImage = Convert.FromBase64String(
		"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
}
