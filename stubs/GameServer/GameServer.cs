// Stand-in for the game's servers (gamecenter.example, promo.example): a small HTTP server that
// answers each request with the file of its data folder named like the URL's last segment (404 when
// there is none) and prints each request with its form fields. The requests reach it at 127.0.0.1
// through http_proxy with their own hosts, so its prefix takes any host (and so HttpListener listens
// on every interface of the port). Start: GameServer PORT DATA_FOLDER
using System;
using System.IO;
using System.Net;
using System.Threading;

public static class GameServer
{
	public static HttpListener Start(int port, string folder)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://*:" + port + "/");
		listener.Start();
		new Thread(() =>
		{
			while (listener.IsListening)
			{
				// Thrown once the listener is stopped, or when a client goes before its answer.
				try { Answer(listener.GetContext(), folder); }
				catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException) { }
			}
		}) { IsBackground = true }.Start();
		return listener;
	}

	static void Answer(HttpListenerContext context, string folder)
	{
		HttpListenerRequest request = context.Request;
		string form = new StreamReader(request.InputStream).ReadToEnd();
		Console.WriteLine("GameServer: " + request.HttpMethod + " " + request.Url + " " + WebUtility.UrlDecode(form));
		string file = Path.Combine(folder, request.Url.Segments[^1]);
		if (File.Exists(file)) context.Response.OutputStream.Write(File.ReadAllBytes(file));
		else context.Response.StatusCode = 404;
		context.Response.Close();
	}

	static void Main(string[] args)
	{
		Start(int.Parse(args[0]), args[1]);
		Console.WriteLine("GameServer: listening on port " + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}
}
