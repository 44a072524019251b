// Stands in for the Unity engine's UnityEvent: Invoke calls the listeners in order (the host wires
// the inspector's calls with AddListener too); a listener's exception is logged, as the engine does.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public delegate void UnityAction<T0> (T0 arg0);

	public abstract class UnityEventBase
	{
		internal List<Delegate> calls = new List<Delegate> ();

		internal UnityEventBase Clone (Func<Delegate, Delegate> remap)
		{
			UnityEventBase e = (UnityEventBase)MemberwiseClone ();
			e.calls = calls.ConvertAll (d => remap (d));
			return e;
		}

		internal static void Call (Delegate d, params object[] args)
		{
			try {
				d.DynamicInvoke (args);
			} catch (System.Reflection.TargetInvocationException e) {
				Debug.LogError (e.InnerException.GetType ().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
			}
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener (UnityAction call) { calls.Add (call); }

		public void Invoke ()
		{
			foreach (Delegate d in calls.ToArray ()) Call (d);
		}
	}

	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener (UnityAction<T0> call) { calls.Add (call); }

		public void Invoke (T0 arg0)
		{
			foreach (Delegate d in calls.ToArray ()) Call (d, arg0);
		}
	}
}
