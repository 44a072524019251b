// Stands in for the Unity engine's assets and built-in components: sprites, clips, text assets,
// fonts, materials, renderers, TextMesh, Camera, and the Animator, AudioSource and ParticleSystem,
// which play nothing and record what they were asked to do.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class Font : Object { }

	public class TextAsset : Object
	{
		public string text { get; set; }
	}

	public class Shader : Object
	{
		public static Shader Find (string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public readonly Dictionary<string, float> floats = new Dictionary<string, float> ();

		public void SetFloat (string name, float value) { floats[name] = value; }
	}

	public class Renderer : Component
	{
		Material[] mats;
		public bool enabled = true;

		public Material[] materials
		{
			get { return mats ?? (mats = new Material[] { new Material () }); }
		}

		public Material material { get { return materials[0]; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get {
				foreach (Camera c in Host.All<Camera> ())
					if (c.isEnabled && c.tag == "MainCamera") return c;
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3 (c.x + (p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3 (((p.x - c.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width,
				((p.y - c.y) / (2f * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object> ();

		public void SetTrigger (string name) { parameters[name] = "trigger"; }

		public void SetBool (string name, bool value) { parameters[name] = value; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		/// <summary>Every clip played, in order.</summary>
		public readonly List<AudioClip> played = new List<AudioClip> ();

		public void Play () { played.Add (clip); }

		public void PlayOneShot (AudioClip clip) { played.Add (clip); }

		public void PlayOneShot (AudioClip clip, float volumeScale) { played.Add (clip); }
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		/// <summary>How long a play lasts.</summary>
		public float duration = 1f;
		public int plays;
		float playedAt = float.MinValue;

		public bool isPlaying { get { return Time.time < playedAt + duration; } }

		public void Play ()
		{
			plays++;
			playedAt = Time.time;
		}
	}
}
