// A stand-in for the subgame's outside news-feed, text-to-speech and image-search services
// (IanTheGuardSubgame_Camera). It listens on 127.0.0.1 only and answers from its data folder:
//   /ajax/services/feed/load?num=N     the <item><title>s of news.rss (at most N), feed JSON
//   /translate_tts?q=TEXT              WAV speech of TEXT made by espeak-ng (500 when it is missing)
//   /ajax/services/search/images?q=T   every PNG in images/, those sharing most name words with T first
//   /images/NAME.png                   the image file; anything else is 404
// Usage: dotnet run --project stubs/NewsServer [-- --port 8087 --data DIR]
using System;
using System.Collections.Generic;
using System.Buffers.Binary;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

public static class NewsServer
{
	public const int DefaultPort = 8087;
	public static string DefaultDataDir { get { return Path.Combine(AppContext.BaseDirectory, "data"); } }
	static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	public static void Main(string[] args)
	{
		int port = DefaultPort;
		string data = DefaultDataDir;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--port") port = int.Parse(args[++i]);
			else if (args[i] == "--data") data = args[++i];
		}
		Start(port, data);
		Console.WriteLine("NewsServer listening on http://127.0.0.1:" + port + "/ (data: " + Path.GetFullPath(data) + ")");
		Thread.Sleep(Timeout.Infinite);
	}

	// Starts serving in the background; disposing the result stops it.
	public static IDisposable Start(int port, string dataDir)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		new Thread(() =>
		{
			while (true)
			{
				TcpClient c;
				try { c = listener.AcceptTcpClient(); } catch { return; }
				ThreadPool.QueueUserWorkItem(_ => Serve(c, dataDir));
			}
		}) { IsBackground = true }.Start();
		return listener;
	}

	static void Serve(TcpClient c, string dir)
	{
		using (c)
		{
			try
			{
				c.ReceiveTimeout = c.SendTimeout = 10000;
				NetworkStream s = c.GetStream();
				StreamReader r = new StreamReader(s, Encoding.ASCII);
				string[] request = (r.ReadLine() ?? "").Split(' ');
				string host = "127.0.0.1:" + ((IPEndPoint)c.Client.LocalEndPoint).Port, line;
				while (!string.IsNullOrEmpty(line = r.ReadLine()))
					if (line.StartsWith("Host:", StringComparison.OrdinalIgnoreCase)) host = line.Substring(5).Trim();
				int status = 404;
				string type = "text/plain";
				byte[] body = null;
				try { if (request.Length > 1) body = Handle(request[1], host, dir, ref status, ref type); }
				catch (Exception) { status = 500; type = "text/plain"; body = null; }
				if (body == null) body = Encoding.UTF8.GetBytes(status == 404 ? "Not Found" : "Error");
				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + (status == 200 ? " OK" : status == 404 ? " Not Found" : " Internal Server Error")
					+ "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
				s.Write(head, 0, head.Length);
				s.Write(body, 0, body.Length);
			}
			catch (Exception) { }
		}
	}

	static byte[] Handle(string target, string host, string dir, ref int status, ref string type)
	{
		int qi = target.IndexOf('?');
		string path = Uri.UnescapeDataString(qi < 0 ? target : target.Substring(0, qi));
		Dictionary<string, string> q = new Dictionary<string, string>();
		if (qi >= 0)
			foreach (string pair in target.Substring(qi + 1).Split('&'))
			{
				int e = pair.IndexOf('=');
				if (e > 0) q[WebUtility.UrlDecode(pair.Substring(0, e))] = WebUtility.UrlDecode(pair.Substring(e + 1));
			}
		string text = q.ContainsKey("q") ? q["q"] : "";
		string images = Path.Combine(dir, "images");
		if (path == "/ajax/services/feed/load")
		{
			int num;
			if (!q.ContainsKey("num") || !int.TryParse(q["num"], out num)) num = int.MaxValue;
			// Each entry carries only a title, whereas the entries of the public feed service also
			// carry link, content and date fields.
			var entries = XDocument.Load(Path.Combine(dir, "news.rss")).Descendants("item")
				.Select(i => new { title = (string)i.Element("title") ?? "" }).Take(Math.Max(0, num));
			return Json(new { responseStatus = 200, responseData = new { feed = new { entries = entries } } }, ref status, ref type);
		}
		if (path == "/translate_tts")
		{
			// The speech comes back as WAV made locally, whereas the public text-to-speech
			// endpoint answers with MP3 audio.
			byte[] wav = Speak(text);
			if (wav == null) { status = 500; return null; }
			status = 200; type = "audio/wav";
			return wav;
		}
		if (path == "/ajax/services/search/images")
		{
			HashSet<string> words = new HashSet<string>(Regex.Matches(text.ToLowerInvariant(), @"[\p{L}\p{N}]+").Select(m => m.Value));
			// Every PNG comes back in one answer, each with only a URL, whereas the public image
			// search answered with a small page of results that also held title and size fields.
			var results = Directory.GetFiles(images, "*.png").Select(Path.GetFileName)
				.OrderByDescending(n => Path.GetFileNameWithoutExtension(n).ToLowerInvariant().Split('-', '_').Distinct().Count(words.Contains))
				.ThenBy(n => n, StringComparer.Ordinal)
				.Select(n => new { unescapedUrl = "http://" + host + "/images/" + Uri.EscapeDataString(n) });
			return Json(new { responseStatus = 200, responseData = new { results = results } }, ref status, ref type);
		}
		string file = Path.Combine(images, Path.GetFileName(path));
		if (path.StartsWith("/images/") && path.EndsWith(".png", StringComparison.OrdinalIgnoreCase) && File.Exists(file))
		{
			status = 200; type = "image/png";
			return File.ReadAllBytes(file);
		}
		return null;
	}

	static byte[] Json(object value, ref int status, ref string type)
	{
		status = 200; type = "application/json; charset=utf-8";
		return JsonSerializer.SerializeToUtf8Bytes(value, json);
	}

	// Runs espeak-ng (no shell) and returns its WAV with the RIFF and data sizes set to the bytes
	// actually written (on stdout espeak-ng leaves them as placeholders); null if it cannot run.
	static byte[] Speak(string text)
	{
		ProcessStartInfo psi = new ProcessStartInfo("espeak-ng") { RedirectStandardOutput = true, UseShellExecute = false };
		psi.ArgumentList.Add("--stdout");
		psi.ArgumentList.Add("--");
		psi.ArgumentList.Add(text);
		try
		{
			using (Process p = Process.Start(psi))
			{
				MemoryStream m = new MemoryStream();
				p.StandardOutput.BaseStream.CopyTo(m);
				p.WaitForExit();
				byte[] b = m.ToArray();
				if (p.ExitCode != 0 || b.Length < 44 || Encoding.ASCII.GetString(b, 36, 4) != "data") return null;
				BinaryPrimitives.WriteInt32LittleEndian(b.AsSpan(4), b.Length - 8);
				BinaryPrimitives.WriteInt32LittleEndian(b.AsSpan(40), b.Length - 44);
				return b;
			}
		}
		catch (Exception) { return null; }
	}
}
