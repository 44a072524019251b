using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code with what their scripts look up, the inspector fields they use and
/// each button pointed at its handler.
/// </summary>
public static class Scenes {

	public static readonly string[] Names = { "Start", "MainUI", "Bar", "Tower", "Loading", "Choose" };

	/// <summary>Blank placeholder assets, as many as the scripts index, for Resources.LoadAll.</summary>
	public static void RegisterAssets () {
		Host.Register ("Audio", Blank<AudioClip> ("Audio", 103));
		Host.Register ("weapon", Blank<Sprite> ("weapon", 31));
		Host.Register ("merchandize", Blank<Sprite> ("merchandize", 22));
		Host.Register ("currencies", Blank<Sprite> ("currencies", 3));
		foreach (string num in new string[] { "Num_White", "Num_Green", "Num_Red", "Num_Orange" }) {
			Host.Register (num, Blank<Sprite> (num, 10));
		}
	}

	static UnityEngine.Object[] Blank<T> (string name, int count) where T : UnityEngine.Object, new() {
		UnityEngine.Object[] list = new UnityEngine.Object[count];
		for (int i = 0; i < count; i++) {
			list [i] = new T { name = name + "_" + i };
		}
		return list;
	}

	public static void Build (int n) {
		switch (n) {
		case 0:
			StartScene ();
			break;
		}
	}

	/// <summary>Makes the object at the path, and any missing parent, with the components.</summary>
	public static GameObject Make (string path, params Type[] components) {
		GameObject go = null;
		string sofar = "";
		foreach (string part in path.Split ('/')) {
			sofar += "/" + part;
			GameObject next = Host.Find (sofar);
			if (next == null) {
				next = new GameObject (part);
				if (go != null) {
					next.transform.SetParent (go.transform);
				}
			}
			go = next;
		}
		foreach (Type t in components) {
			go.AddComponent (t);
		}
		return go;
	}

	/// <summary>A TextAsset of src/Data.</summary>
	static TextAsset Data (string file) {
		return new TextAsset { name = file, text = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "Data", file)) };
	}

	static void Camera () {
		GameObject cam = Make ("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3 (0, 0, -10);
	}

	// Every scene has the language table and the sound manager's maker.
	static void Shared () {
		Camera ();
		Make ("LNG_Xml", typeof(Lng_xml)).GetComponent<Lng_xml> ().xmldata = Data ("Lng_xmldata.xml");
		GameObject audio = Make ("AudioMessageObj", typeof(AudioSource), typeof(AudioManager));
		AudioManager manager = audio.GetComponent<AudioManager> ();
		manager.SeObject = Make ("AudioMessageObj/SE", typeof(AudioSource));
		manager.SE = manager.SeObject.GetComponent<AudioSource> ();
		Make ("AudioCreate", typeof(AudioCreate)).GetComponent<AudioCreate> ().AudioMessageObj = Host.Prefab (audio);
	}

	// Scene 0: the start screen.
	static void StartScene () {
		Shared ();
		GameObject policy = Make ("Canvas/Policy", typeof(Text), typeof(Button), typeof(Url_conrtrol));
		policy.GetComponent<Text> ().text = "隱私權政策";
		policy.GetComponent<Button> ().onClick.AddListener (policy.GetComponent<Url_conrtrol> ().OpenUrl);
	}
}
