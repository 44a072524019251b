using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads scene 0, runs frames at a fixed step and takes one typed command a
/// line: click PATH, tap X Y, drag X1 Y1 X2 Y2, key Escape, type PATH TEXT, toggle PATH, slide PATH VALUE, wait SECONDS, show PATH, quit.
/// </summary>
public static class Program {

	public static int Main (string[] args) {
		Start ();
		string line;
		while (!Host.ended && (line = Console.ReadLine ()) != null) {
			try {
				if (!Execute (line)) {
					Console.WriteLine ("unknown command: " + line);
				}
			} catch (Exception e) {
				Console.WriteLine (e.Message);
			}
		}
		return 0;
	}

	/// <summary>Registers the assets and loads scene 0; the first frame runs the Start calls.</summary>
	public static void Start () {
		Host.Reset ();
		Scenes.RegisterAssets ();
		Host.sceneLoader = Scenes.Build;
		Host.levelNames = Scenes.Names;
		Host.Load (0);
		Host.Frame ();
	}

	public static bool Execute (string line) {
		string[] w = line.Trim ().Split (new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return true;
		}
		switch (w [0]) {
		case "click":
			Click (Find (w, 1));
			break;
		case "tap":
			Vector3 screen = Camera.main.WorldToScreenPoint (new Vector3 (float.Parse (w [1]), float.Parse (w [2]), 0));
			Input.SetMouse (true, screen);
			Host.Frame ();
			Input.SetMouse (false, screen);
			break;
		case "drag":
			// Down at one world point, ten frames moving to the other, ten frames resting there, then up.
			float[] p = Array.ConvertAll (line.Trim ().Split (' ').Skip (1).ToArray (), float.Parse);
			Vector3 from = Camera.main.WorldToScreenPoint (new Vector3 (p [0], p [1], 0));
			Vector3 to = Camera.main.WorldToScreenPoint (new Vector3 (p [2], p [3], 0));
			Input.SetMouse (true, from);
			for (int i = 1; i <= 20; i++) {
				Host.Frame ();
				Input.mousePosition = Vector3.Lerp (from, to, Math.Min (i, 10) / 10f);
			}
			Host.Frame ();
			Input.SetMouse (false, to);
			break;
		case "key":
			Input.SetKeyDown ((KeyCode)Enum.Parse (typeof(KeyCode), w [1]));
			break;
		case "type":
			Find (w, 1).GetComponent<InputField> ().text = w.Length > 2 ? w [2] : "";
			break;
		case "slide":
			Find (w, 1).GetComponent<Slider> ().value = float.Parse (w [2]);
			break;
		case "toggle":
			Toggle toggle = Find (w, 1).GetComponent<Toggle> ();
			toggle.isOn = !toggle.isOn;
			toggle.onValueChanged.Invoke (toggle.isOn);
			break;
		case "wait":
			Host.Run (float.Parse (w [1]));
			return true;
		case "show":
			Show (Find (w, 1));
			return true;
		case "quit":
			Application.Quit ();
			for (int i = 0; i < 1200 && !Host.ended; i++) {
				Host.Frame ();
			}
			return true;
		default:
			return false;
		}
		Host.Frame ();
		return true;
	}

	// The path may hold spaces when it is the last word.
	static GameObject Find (string[] w, int i) {
		string path = w [0] == "click" || w [0] == "show" || w [0] == "toggle" ? string.Join (" ", w.Skip (i)) : w [i];
		GameObject go = Host.Find (path);
		if (go == null) {
			throw new ArgumentException ("no object " + path);
		}
		return go;
	}

	/// <summary>
	/// What a tap could reach: a Button's onClick when it is active, enabled and interactable and no
	/// window above it is closed (scale 0), else OnMouseDown and OnMouseUp on an object that is active
	/// with an enabled Collider2D. Otherwise one line says so.
	/// </summary>
	static void Click (GameObject go) {
		Button button = go.GetComponent<Button> ();
		Collider2D collider = go.GetComponent<Collider2D> ();
		if (!go.activeInHierarchy || (button != null ? !button.enabled || !button.interactable || Closed (go.transform) : collider == null || !collider.enabled)) {
			Console.WriteLine ("no tap reaches " + go.name);
		} else if (button != null) {
			button.onClick.Invoke ();
		} else {
			go.SendMessage ("OnMouseDown");
			go.SendMessage ("OnMouseUp");
		}
	}

	static bool Closed (Transform t) {
		for (; t != null; t = t.parent) {
			if (t.localScale.x == 0 || t.localScale.y == 0) {
				return true;
			}
		}
		return false;
	}

	static void Show (GameObject go) {
		Vector3 at = go.transform.position;
		string s = go.name + ": active=" + go.activeInHierarchy + " at=" + at.x.ToString ("0.##") + "," + at.y.ToString ("0.##");
		Text text = go.GetComponent<Text> ();
		if (text != null) {
			s += " text=\"" + text.text + "\"";
		}
		TextMesh mesh = go.GetComponent<TextMesh> ();
		if (mesh != null) {
			s += " text=\"" + mesh.text + "\"";
		}
		InputField field = go.GetComponent<InputField> ();
		if (field != null) {
			s += " value=\"" + field.text + "\"";
		}
		Slider slider = go.GetComponent<Slider> ();
		if (slider != null) {
			s += " value=" + slider.value;
		}
		Toggle toggle = go.GetComponent<Toggle> ();
		if (toggle != null) {
			s += " value=" + toggle.isOn;
		}
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer> ();
		if (sprite != null && sprite.sprite != null) {
			s += " sprite=" + sprite.sprite.name;
		}
		SkeletonRenderer skeleton = go.GetComponent<SkeletonRenderer> ();
		if (skeleton != null) {
			s += " skin=" + skeleton.skeleton.skin;
		}
		Camera camera = go.GetComponent<Camera> ();
		if (camera != null) {
			s += " size=" + camera.orthographicSize.ToString ("0.##");
		}
		Console.WriteLine (s);
	}
}
