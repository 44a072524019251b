// Stands in for the Spine animation runtime: nothing is drawn. The animation state keeps the
// current animation and the queued ones; a clip that does not loop lasts SkeletonData.duration,
// then the next queued one starts.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public class Animation
	{
		public string name;
	}

	public class SkeletonData
	{
		/// <summary>The animations the skeleton has; set by the host.</summary>
		public List<string> animations = new List<string> ();
		public float duration = 0.5f;

		public Animation FindAnimation (string animationName)
		{
			return animations.Contains (animationName) ? new Animation { name = animationName } : null;
		}
	}

	public class Skeleton
	{
		public SkeletonData data = new SkeletonData ();
		public string skin;

		public void SetSkin (string skinName) { skin = skinName; }

		public void SetSlotsToSetupPose () { }
	}

	public class AnimationState
	{
		class Entry { public string name; public bool loop; public float delay, start; }

		readonly SkeletonData data;
		Entry current;
		readonly List<Entry> queue = new List<Entry> ();

		public AnimationState (SkeletonData data) { this.data = data; }

		public void SetAnimation (int trackIndex, string animationName, bool loop)
		{
			queue.Clear ();
			current = new Entry { name = animationName, loop = loop, start = Time.time };
		}

		public void AddAnimation (int trackIndex, string animationName, bool loop, float delay)
		{
			if (current == null) SetAnimation (trackIndex, animationName, loop);
			else queue.Add (new Entry { name = animationName, loop = loop, delay = delay });
		}

		/// <summary>The animation playing now on track 0, after the queued ones that are due.</summary>
		public string Current
		{
			get {
				while (current != null && queue.Count > 0) {
					Entry next = queue[0];
					float at = current.start + (next.delay > 0 ? next.delay : data.duration);
					if (Time.time < at) break;
					queue.RemoveAt (0);
					next.start = at;
					current = next;
				}
				return current == null ? null : current.name;
			}
		}
	}
}

public class SkeletonRenderer : MonoBehaviour
{
	[NonSerialized] public Spine.Skeleton skeleton = new Spine.Skeleton ();
}

public class SkeletonAnimation : SkeletonRenderer
{
	[NonSerialized] public Spine.AnimationState state;

	public SkeletonAnimation () { state = new Spine.AnimationState (skeleton.data); }

	public string AnimationName { get { return state.Current; } }
}

public class SkeletonGhost : MonoBehaviour { }
