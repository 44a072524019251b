// Stands in for the Unity engine's runtime services: Time, Input, Application, Screen, Debug,
// PlayerPrefs (kept in a file), Resources (what the host registers), Random, WWW (a real HTTP GET),
// AsyncOperation, Network, and the attributes and enums the scripts name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1f;
		public static int captureFramerate;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static readonly bool[] down = new bool[3], up = new bool[3], held = new bool[3];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();

		public static Vector3 mousePosition;

		public static bool GetMouseButtonDown (int button) { return down[button]; }

		public static bool GetMouseButtonUp (int button) { return up[button]; }

		public static bool GetMouseButton (int button) { return held[button]; }

		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key); }

		/// <summary>Host: the button goes down (true) or up (false) at a screen point, for the next frame.</summary>
		public static void SetMouse (bool pressed, Vector3 screenPosition)
		{
			mousePosition = screenPosition;
			if (pressed) down[0] = true; else up[0] = true;
			held[0] = pressed;
		}

		/// <summary>Host: the key is pressed in the next frame.</summary>
		public static void SetKeyDown (KeyCode key) { keys.Add (key); }

		internal static void Clear ()
		{
			for (int i = 0; i < 3; i++) down[i] = up[i] = false;
			keys.Clear ();
		}
	}

	public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, Japanese, Korean }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static bool runInBackground { get; set; }
		/// <summary>Setting: APP_VERSION, else 1.0.0.</summary>
		public static string version = Environment.GetEnvironmentVariable ("APP_VERSION") ?? "1.0.0";
		/// <summary>Setting: SYSTEM_LANGUAGE (a SystemLanguage name), else English.</summary>
		public static SystemLanguage systemLanguage = Enum.TryParse (Environment.GetEnvironmentVariable ("SYSTEM_LANGUAGE"), out SystemLanguage l) ? l : SystemLanguage.English;

		public static void LoadLevel (int index) { Host.LoadLater (index, null); }

		public static AsyncOperation LoadLevelAsync (int index)
		{
			AsyncOperation op = new AsyncOperation ();
			Host.LoadLater (index, op);
			return op;
		}

		public static void Quit () { Host.RequestQuit (); }

		public static void OpenURL (string url) { Console.WriteLine ("OpenURL " + url); }
	}

	public sealed class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }

		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	/// <summary>
	/// Kept on the device between runs: each change is written to the file that the setting
	/// PLAYER_PREFS names, else .local/share/game/playerprefs in the home folder; the host reads it
	/// back when a run starts. Without the file the device is new.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		static string file {
			get {
				return Environment.GetEnvironmentVariable ("PLAYER_PREFS")
					?? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "game", "playerprefs");
			}
		}

		public static void SetInt (string key, int value) { values[key] = value; Write (); }

		public static int GetInt (string key) { object v; return values.TryGetValue (key, out v) && v is int ? (int)v : 0; }

		public static void SetString (string key, string value) { values[key] = value; Write (); }

		public static string GetString (string key) { object v; return values.TryGetValue (key, out v) && v is string ? (string)v : ""; }

		public static bool HasKey (string key) { return values.ContainsKey (key); }

		public static void DeleteKey (string key) { values.Remove (key); Write (); }

		public static void DeleteAll () { values.Clear (); Write (); }

		// One line a key: i or s, the key, the value (a string's escaped).
		internal static void Read ()
		{
			values.Clear ();
			if (!File.Exists (file)) return;
			foreach (string line in File.ReadAllLines (file)) {
				string[] f = line.Split ('\t');
				values[f[1]] = f[0] == "i" ? (object)int.Parse (f[2]) : Uri.UnescapeDataString (f[2]);
			}
		}

		static void Write ()
		{
			Directory.CreateDirectory (Path.GetDirectoryName (Path.GetFullPath (file)));
			File.WriteAllLines (file, values.Select (v => v.Value is int ? "i\t" + v.Key + "\t" + v.Value : "s\t" + v.Key + "\t" + Uri.EscapeDataString ((string)v.Value)));
		}
	}

	public static class Resources
	{
		public static T[] LoadAll<T> (string path) where T : Object
		{
			Object[] list;
			return Host.assets.TryGetValue (path, out list) ? list.OfType<T> ().ToArray () : new T[0];
		}
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random ();

		public static int Range (int min, int max) { return max <= min ? min : rng.Next (min, max); }

		public static float Range (float min, float max) { return min + (float)rng.NextDouble () * (max - min); }
	}

	/// <summary>
	/// A real HTTP GET, finished when it is made. Setting: GAME_SERVER (http://host:port) sends every
	/// request through that address as a proxy, so the URLs in the scripts stay as written.
	/// </summary>
	public sealed class WWW
	{
		static HttpClient client;
		static string clientFor;

		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }

		public WWW (string url)
		{
			string server = Environment.GetEnvironmentVariable ("GAME_SERVER") ?? "";
			if (client == null || clientFor != server) {
				HttpClientHandler handler = new HttpClientHandler ();
				if (server != "") handler.Proxy = new WebProxy (server);
				client = new HttpClient (handler) { Timeout = TimeSpan.FromSeconds (10) };
				clientFor = server;
			}
			try {
				HttpResponseMessage r = client.GetAsync (url).GetAwaiter ().GetResult ();
				text = r.Content.ReadAsStringAsync ().GetAwaiter ().GetResult ();
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			} catch (Exception e) {
				text = "";
				error = e.Message;
			}
		}
	}

	public sealed class NetworkPlayer
	{
		public string ipAddress
		{
			get {
				foreach (IPAddress a in Dns.GetHostAddresses (Dns.GetHostName ()))
					if (a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) return a.ToString ();
				return "127.0.0.1";
			}
		}
	}

	public static class Network
	{
		public static NetworkPlayer player { get { return new NetworkPlayer (); } }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent (Type requiredComponent) { }
	}
}
