// Stand-in for the game's server: a small HTTP server on 127.0.0.1 that keeps the members in
// memory. It answers /timestamp/, /api/version/ and the signed requests
// /api/<app>/?<Op>-<app>-<uid>-<epoch>-<sign>[-<args>].html of the game. The game reaches it
// through its GAME_SERVER setting, whatever host a request names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public static class GameServer {

	/// <summary>The key the game signs with (its Base64.AppID).</summary>
	const string AppID = "entolh";

	class Member {
		public string Account, Password, UID;
		public int LoginTimes, Gold, Crystal, Scroll, Punished;
		public string CWeapon = "0l0l1l0", OWeapon = "", Char = "";
	}

	static readonly Dictionary<string, Member> members = new Dictionary<string, Member> ();
	static readonly Dictionary<string, Member> accounts = new Dictionary<string, Member> ();
	static int nextUid = 1000000;

	// Settings: GAME_SERVER_PORT (default 8080) and SERVER_VERSION, the newest app version
	// (default 1.0.0).
	public static void Main () {
		int port = int.Parse (Environment.GetEnvironmentVariable ("GAME_SERVER_PORT") ?? "8080");
		Start (port);
		Console.WriteLine ("game server on http://127.0.0.1:" + port);
		Task.Delay (-1).Wait ();
	}

	/// <summary>Listens on the port (0: a free one) and returns the port.</summary>
	public static int Start (int port) {
		TcpListener listener = new TcpListener (IPAddress.Loopback, port);
		listener.Start ();
		Task.Run (() => {
			while (true) {
				TcpClient client = listener.AcceptTcpClient ();
				Task.Run (() => Serve (client));
			}
		});
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	static void Serve (TcpClient client) {
		using (client) {
			NetworkStream stream = client.GetStream ();
			StreamReader reader = new StreamReader (stream, Encoding.ASCII);
			string[] line = (reader.ReadLine () ?? "").Split (' ');
			while (!string.IsNullOrEmpty (reader.ReadLine ())) { }
			string body;
			int status = 200;
			try {
				// A request through a proxy names the whole address; only its path and query count.
				Uri target = new Uri (new Uri ("http://127.0.0.1/"), line [1]);
				body = Answer (target.AbsolutePath, Uri.UnescapeDataString (target.Query.TrimStart ('?')));
			} catch (Exception e) {
				status = 400;
				body = e.Message;
			}
			if (body == null) {
				status = 404;
				body = "not found";
			}
			byte[] content = Encoding.UTF8.GetBytes (body);
			byte[] head = Encoding.ASCII.GetBytes ("HTTP/1.1 " + status + (status == 200 ? " OK" : " Error") + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
				+ content.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write (head, 0, head.Length);
			stream.Write (content, 0, content.Length);
		}
	}

	static string Answer (string path, string query) {
		if (path == "/timestamp/")
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds ().ToString ();
		if (path == "/api/version/")
			return Json (new Dictionary<string, object> { { "ver", Environment.GetEnvironmentVariable ("SERVER_VERSION") ?? "1.0.0" } });
		if (!path.StartsWith ("/api/") || !query.EndsWith (".html"))
			return null;
		string[] p = query.Substring (0, query.Length - 5).Split ('-');
		if (p.Length < 5)
			return Error ("request");
		if (p [4] != Md5 (AppID + p [2] + p [3]))
			return Error ("sign");
		lock (members) {
			return Operate (p [0], p [2], p);
		}
	}

	// Login operations name the account (hex of its UTF-8) where the others name the uid.
	static string Operate (string op, string who, string[] p) {
		Member m;
		switch (op) {
		case "Register":
			string account = FromHex (who);
			if (accounts.ContainsKey (account))
				return Error ("taken");
			m = new Member { Account = account, Password = FromHex (p [5]), UID = (nextUid++).ToString () };
			accounts [account] = members [m.UID] = m;
			return Json (new Dictionary<string, object> { { "UID", m.UID } });
		case "Login":
		case "ChangePwd":
			if (!accounts.TryGetValue (FromHex (who), out m))
				return Error ("account");
			if (m.Password != FromHex (p [5]))
				return Error ("password");
			if (op == "ChangePwd")
				m.Password = FromHex (p [6]);
			return Json (new Dictionary<string, object> { { "UID", m.UID } });
		}
		if (!members.TryGetValue (who, out m))
			return Error ("member");
		switch (op) {
		case "MemberInfo":
			break;
		case "SaveAcc":
			m.Gold = int.Parse (p [5]);
			m.Crystal = int.Parse (p [6]);
			m.CWeapon = p [7];
			m.OWeapon = p [8];
			m.Scroll = int.Parse (p [9]);
			m.Char = p [10];
			break;
		case "SaveGold": m.Gold = int.Parse (p [5]); break;
		case "SaveCrystal": m.Crystal = int.Parse (p [5]); break;
		case "SaveCWeapon": m.CWeapon = p [5]; break;
		case "SaveOWeapon": m.OWeapon = p [5]; break;
		case "SaveLoginTimes": m.LoginTimes = int.Parse (p [5]); break;
		case "Punish":
			Member punished;
			if (!members.TryGetValue (p [5], out punished))
				return Error ("member");
			punished.Punished = 1;
			break;
		default:
			return Error ("operation");
		}
		return Json (new Dictionary<string, object> {
			{ "UID", m.UID }, { "LoginTimes", m.LoginTimes }, { "Gold", m.Gold }, { "Crystal", m.Crystal }, { "CWeapon", m.CWeapon },
			{ "OWeapon", m.OWeapon }, { "Scroll", m.Scroll }, { "Char", m.Char }, { "Punished", m.Punished }
		});
	}

	static string FromHex (string hex) {
		return Encoding.UTF8.GetString (Convert.FromHexString (hex));
	}

	static string Md5 (string s) {
		return Convert.ToHexString (MD5.HashData (Encoding.UTF8.GetBytes (s))).ToLowerInvariant ();
	}

	static string Error (string what) {
		return Json (new Dictionary<string, object> { { "error", what } });
	}

	static string Json (Dictionary<string, object> d) {
		return JsonSerializer.Serialize (d);
	}
}
