// Stand-in for the game's promo-code server (pm_use.php, called by MainMenu.EnterPromoCode): a small HTTP server
// on 127.0.0.1 answering GET .../pm_use.php?code=..&uid=..[&fbid=..] with JSON {status, coins (a string), message}.
// Codes come from a file of "CODE COINS" lines (APVDZ_PROMO_CODES, default promocodes.txt beside the program);
// each code is good once per uid, as the server keeps them: used pairs are kept in the file APVDZ_PROMO_USED (default
// promocodes-used.txt beside the default PlayerPrefs file).
// WWW requests to the game's promo host are rewritten to Url (set by Start, or APVDZ_PROMO_URL).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class PromoServer
{
	public const string GameHost = "api.promo-service.example";

	/// <summary>Base URL that requests to GameHost go to; null leaves them as written.</summary>
	public static string Url = Environment.GetEnvironmentVariable("APVDZ_PROMO_URL");

	static TcpListener _listener;
	static Dictionary<string, int> _codes;
	static HashSet<string> _used;
	static string _usedFile;

	/// <summary>Starts the server on 127.0.0.1 (port 0 = any free port), sets Url and returns it.</summary>
	public static string Start(int port = 0)
	{
		Stop();
		string codesFile = Environment.GetEnvironmentVariable("APVDZ_PROMO_CODES");
		if (string.IsNullOrEmpty(codesFile)) codesFile = Path.Combine(AppContext.BaseDirectory, "promocodes.txt");
		_codes = new Dictionary<string, int>();
		if (File.Exists(codesFile)) {
			foreach (string line in File.ReadAllLines(codesFile)) {
				string[] p = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				int coins;
				if (p.Length == 2 && int.TryParse(p[1], out coins)) _codes[p[0]] = coins;
			}
		}
		_usedFile = Environment.GetEnvironmentVariable("APVDZ_PROMO_USED");
		if (string.IsNullOrEmpty(_usedFile)) _usedFile = Path.Combine(UnityEngine.PlayerPrefs.DefaultFolder, "promocodes-used.txt");
		_used = new HashSet<string>(File.Exists(_usedFile) ? File.ReadAllLines(_usedFile) : new string[0]);
		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		_listener = listener;
		new Thread(() => Serve(listener)) { IsBackground = true }.Start();
		return Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	public static void Stop()
	{
		if (_listener != null) _listener.Stop();
		_listener = null;
	}

	/// <summary>The WWW hook: a URL on GameHost goes to Url with the same path and query.</summary>
	public static string Rewrite(string url)
	{
		Uri u;
		if (string.IsNullOrEmpty(Url) || !Uri.TryCreate(url, UriKind.Absolute, out u) || u.Host != GameHost) return url;
		return Url.TrimEnd('/') + u.PathAndQuery;
	}

	static void Serve(TcpListener listener)
	{
		try {
			while (true) {
				TcpClient client = listener.AcceptTcpClient();
				ThreadPool.QueueUserWorkItem(_ => Handle(client));
			}
		} catch (SocketException) {
		} catch (ObjectDisposedException) {
		}
	}

	static void Handle(TcpClient client)
	{
		try {
			using (client)
			using (NetworkStream stream = client.GetStream()) {
				var reader = new StreamReader(stream, Encoding.ASCII);
				string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
				string header;
				while (!string.IsNullOrEmpty(header = reader.ReadLine())) { }
				string status = "200 OK", body = null;
				if (request.Length < 2 || request[0] != "GET") status = "405 Method Not Allowed";
				else {
					string target = request[1], query = string.Empty;
					int q = target.IndexOf('?');
					if (q >= 0) { query = target.Substring(q + 1); target = target.Substring(0, q); }
					if (target.EndsWith("/pm_use.php") || target == "pm_use.php") body = Answer(ParseQuery(query));
					else status = "404 Not Found";
				}
				byte[] bytes = Encoding.UTF8.GetBytes(body ?? status);
				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + (body != null ? "application/json" : "text/plain") + "; charset=utf-8\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(head, 0, head.Length);
				stream.Write(bytes, 0, bytes.Length);
			}
		} catch (IOException) {
		}
	}

	static Dictionary<string, string> ParseQuery(string query)
	{
		var d = new Dictionary<string, string>();
		foreach (string pair in query.Split('&')) {
			int e = pair.IndexOf('=');
			if (e > 0) d[pair.Substring(0, e)] = Uri.UnescapeDataString(pair.Substring(e + 1).Replace('+', ' '));
		}
		return d;
	}

	static string Answer(Dictionary<string, string> query)
	{
		string code, uid;
		if (!query.TryGetValue("code", out code) || !query.TryGetValue("uid", out uid) || code == string.Empty || uid == string.Empty) return Reply(3, 0, "Bad request.");
		lock (_used) {
			int coins;
			if (!_codes.TryGetValue(code, out coins)) return Reply(1, 0, "Unknown code.");
			string pair = code + "\t" + uid;
			if (!_used.Add(pair)) return Reply(2, 0, "This code has already been used.");
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_usedFile)));
			File.AppendAllText(_usedFile, pair + "\n");
			return Reply(0, coins, string.Empty);
		}
	}

	static string Reply(int status, int coins, string message)
	{
		return JsonSerializer.Serialize(new Dictionary<string, object> { { "status", status }, { "coins", coins.ToString() }, { "message", message } });
	}
}
