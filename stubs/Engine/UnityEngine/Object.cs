// Stands in for the Unity engine: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour, with the object tree, Find by path and components. The frame loop is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }

		static bool Dead (Object o) { return (object)o == null || o.destroyed; }

		public static bool operator == (Object a, Object b)
		{
			if (Dead (a) || Dead (b)) return Dead (a) && Dead (b);
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static implicit operator bool (Object o) { return !Dead (o); }

		public override bool Equals (object o) { return o is Object ? this == (Object)o : (o == null && destroyed); }

		public override int GetHashCode () { return base.GetHashCode (); }

		/// <summary>
		/// Gives the bare name, where Unity's ToString also appends the type in parentheses.
		/// </summary>
		public override string ToString () { return name; }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Instantiate (original, position, rotation);
		}

		public static void Destroy (Object obj) { Host.Destroy (obj, 0f); }

		public static void Destroy (Object obj, float t) { Host.Destroy (obj, t); }

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			// Marks the root of a child as kept, where Unity applies DontDestroyOnLoad only to
			// root objects.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool isAsset;
		internal bool keepOnLoad;
		readonly Transform tr;

		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			tr = new Transform ();
			tr.go = this;
			components.Add (tr);
			Host.Register (this);
		}

		public Transform transform { get { return tr; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (!isAsset) Host.ActiveChanged (this, was);
		}

		/// <summary>Calls the method on every script of this object, as the engine's SendMessage.</summary>
		public void SendMessage (string methodName) { Host.SendAll (this, methodName); }

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed) return (T)(object)c;
			return default (T);
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.go = this;
			components.Add (c);
			Host.Added (c);
			return c;
		}

		// Components of this object and its children, depth first; inactive objects only when asked.
		internal void Collect<T> (List<T> into, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components)
				if (c is T && !c.destroyed) into.Add ((T)(object)c);
			foreach (Transform child in tr.children)
				child.gameObject.Collect (into, includeInactive);
		}

		public T GetComponentInChildren<T> ()
		{
			List<T> found = new List<T> ();
			Collect (found, false);
			return found.Count > 0 ? found[0] : default (T);
		}

		public T[] GetComponentsInChildren<T> ()
		{
			List<T> found = new List<T> ();
			Collect (found, false);
			return found.ToArray ();
		}

		public T GetComponentInParent<T> ()
		{
			for (Transform t = tr; t != null; t = t.parent) {
				if (!t.gameObject.activeInHierarchy) continue;
				T c = t.gameObject.GetComponent<T> ();
				if (c != null) return c;
			}
			return default (T);
		}

		/// <summary>
		/// An active object by name, or by "A/B/C" path (each part the parent of the next; a leading
		/// '/' asks for a root, a trailing '/' is ignored).
		/// </summary>
		public static GameObject Find (string name) { return Find (name, false); }

		internal static GameObject Find (string name, bool includeInactive)
		{
			bool rooted = name.StartsWith ("/");
			string[] parts = name.Trim ('/').Split ('/');
			foreach (GameObject go in Host.Objects ()) {
				if (!includeInactive && !go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == parts[i]) {
					t = t.parent;
					i--;
				}
				if (i < 0 && (!rooted || t == null)) return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }

		public Transform transform { get { return go.transform; } }

		public override string name { get { return go.name; } set { go.name = value; } }

		/// <summary>
		/// Only readable through a component here, unlike Unity, where Component.tag can also be
		/// set.
		/// </summary>
		public string tag { get { return go.tag; } }

		public T GetComponent<T> () { return go.GetComponent<T> (); }

		public T GetComponentInChildren<T> () { return go.GetComponentInChildren<T> (); }

		public T[] GetComponentsInChildren<T> () { return go.GetComponentsInChildren<T> (); }

		public T GetComponentInParent<T> () { return go.GetComponentInParent<T> (); }
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		internal Transform parentTr;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		/// <summary>
		/// A plain field that ignores the parent's rotation, where Unity's rotation is the world
		/// rotation combined from all parents.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		public Transform parent { get { return parentTr; } }

		internal Transform root { get { return parentTr == null ? this : parentTr.root; } }

		// Children move with their parent; the parent's rotation and scale are not applied to them.
		public Vector3 position
		{
			get { return parentTr == null ? localPosition : parentTr.position + localPosition; }
			set { localPosition = parentTr == null ? value : value - parentTr.position; }
		}

		internal Vector3 lossyScale
		{
			get {
				Vector3 s = parentTr == null ? Vector3.one : parentTr.lossyScale;
				return new Vector3 (s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		/// <summary>Keeps the world position, as the engine's SetParent does by default.</summary>
		public void SetParent (Transform p)
		{
			Vector3 world = position;
			if (parentTr != null) parentTr.children.Remove (this);
			parentTr = p;
			if (p != null) p.children.Add (this);
			position = world;
		}

		public void Translate (Vector3 translation, Transform relativeTo)
		{
			position = position + (relativeTo == null ? translation : relativeTo.rotation * translation);
		}

		public void Translate (Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.World ? translation : rotation * translation);
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		internal bool awoken, started;

		public bool enabled
		{
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && go.activeInHierarchy) Host.Send (this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print (object message) { Debug.Log (message); }

		public Coroutine StartCoroutine (IEnumerator routine) { return Host.StartCoroutine (this, routine); }

		public void Invoke (string methodName, float time) { Host.Invoke (this, methodName, time); }
	}

	/// <summary>A running coroutine; yielding one waits until it has finished.</summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal int yieldFrame;
		internal float resumeAt;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}
