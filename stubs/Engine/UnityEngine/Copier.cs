// Stands in for the Unity engine's serialization as Instantiate uses it: a script's public and
// [SerializeField] fields are copied, an engine component's state is copied whole, and references
// to objects inside the cloned tree are pointed at the clone's own objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
	static class Copier
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static void CopyFields (object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType (); t != typeof (Component) && t != typeof (object); t = t.BaseType) {
				if (t == typeof (Transform)) continue;
				bool engine = t.Assembly == typeof (Object).Assembly;
				foreach (FieldInfo f in t.GetFields (Fields)) {
					if (t == typeof (Behaviour) && f.Name != "isEnabled" || f.IsNotSerialized) continue;
					if (!engine && !Serialized (f)) continue;
					f.SetValue (to, Copy (f.GetValue (from), map, engine));
				}
			}
		}

		static bool Serialized (FieldInfo f)
		{
			if (f.IsInitOnly || f.IsNotSerialized) return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField> () == null) return false;
			return Serializable (f.FieldType);
		}

		static bool Serializable (Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof (string) || typeof (Object).IsAssignableFrom (t)) return true;
			if (t.IsArray) return Serializable (t.GetElementType ());
			if (t.IsGenericType) return t.GetGenericTypeDefinition () == typeof (List<>) && Serializable (t.GetGenericArguments ()[0]);
			if (t.Assembly == typeof (Object).Assembly) return true;
			return t.IsSerializable && !typeof (Delegate).IsAssignableFrom (t) && t.Namespace != "System";
		}

		static object Copy (object v, Dictionary<Object, Object> map, bool engine)
		{
			if (v == null) return null;
			Object o = v as Object;
			if ((object)o != null) {
				Object m;
				return map.TryGetValue (o, out m) ? m : o;
			}
			Type t = v.GetType ();
			if (t.IsValueType || v is string) return v;
			if (v is Array) {
				Array a = (Array)v;
				Array n = Array.CreateInstance (t.GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue (Copy (a.GetValue (i), map, engine), i);
				return n;
			}
			if (v is UnityEventBase) return ((UnityEventBase)v).Clone (d => Remap (d, map));
			if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>)) {
				IList n = (IList)Activator.CreateInstance (t);
				foreach (object item in (IList)v) n.Add (Copy (item, map, engine));
				return n;
			}
			if (v is IDictionary) return Activator.CreateInstance (t, v);
			if (engine || t.Assembly == typeof (Object).Assembly) return v;
			object copy = t.GetConstructor (Type.EmptyTypes) != null ? Activator.CreateInstance (t) : RuntimeHelpers.GetUninitializedObject (t);
			CopyFields (v, copy, map);
			return copy;
		}

		static Delegate Remap (Delegate d, Dictionary<Object, Object> map)
		{
			Object target = d.Target as Object;
			Object m;
			if ((object)target == null || !map.TryGetValue (target, out m)) return d;
			return Delegate.CreateDelegate (d.GetType (), m, d.Method);
		}
	}
}
