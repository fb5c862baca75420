// Stand-in for the Unity engine's legacy Animation: holds named clips (AddClip, or the `clip`
// field), plays one at a time for the clip's length from Engine.Clips (by clip name; unknown clips
// last 0 s and have no events) and sends each clip event by SendMessage to its GameObject when the
// play time passes it. Nothing is animated: no curves, no blending.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class TrackedReference { }

	public enum WrapMode { Default = 0, Loop = 2, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public WrapMode wrapMode;
		public AnimationClip(string name) { this.name = name; }
		public float length { get { return Engine.Clips.TryGetValue(name, out ClipInfo info) ? info.length : 0f; } }
	}

	[System.Serializable]
	public sealed class AnimationState : TrackedReference
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour, IEnumerable, ITicking
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public List<AnimationState> states = new List<AnimationState>();
		bool autoPlayed;

		public void AddClip(AnimationClip newClip, string newName)
		{
			RemoveClip(newName);
			states.Add(new AnimationState { name = newName, clip = newClip, wrapMode = newClip.wrapMode });
			if (clip == null) clip = newClip;
		}
		public void RemoveClip(string clipName) { states.RemoveAll(s => s.name == clipName); }
		AnimationState State(string clipName) { return states.Find(s => s.name == clipName); }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }
		public bool IsPlaying(string clipName) { AnimationState s = State(clipName); return s != null && s.enabled; }

		public bool Play()
		{
			if (clip == null) return false;
			if (State(clip.name) == null && states.Find(s => s.clip == clip) == null) AddClip(clip, clip.name);
			return Play(states.Find(s => s.clip == clip).name);
		}
		public bool Play(string animation)
		{
			AnimationState st = State(animation);
			if (st == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState s in states) s.enabled = false;
			st.enabled = true;
			st.time = 0f;
			Fire(st, -1f, 0f);
			return true;
		}

		void ITicking.Tick(float deltaTime)
		{
			if (!enabled) return;
			if (!autoPlayed) { autoPlayed = true; if (playAutomatically && clip != null && !isPlaying) Play(); }
			foreach (AnimationState st in states.ToArray())
			{
				if (!st.enabled) continue;
				float from = st.time, len = st.length;
				st.time += deltaTime * st.speed;
				WrapMode wm = st.wrapMode != WrapMode.Default ? st.wrapMode : wrapMode;
				if (wm == WrapMode.Loop && len > 0f && st.time >= len)
				{
					Fire(st, from, len);
					st.time -= len;
					Fire(st, -1f, st.time);
					continue;
				}
				Fire(st, from, st.time);
				if (st.time >= len && wm != WrapMode.ClampForever) { st.enabled = false; st.time = 0f; }
			}
		}

		// Sends the events whose time lies in (from, to] (from < 0: from the clip's start, time 0 included).
		void Fire(AnimationState st, float from, float to)
		{
			if (st.clip == null || !Engine.Clips.TryGetValue(st.clip.name, out ClipInfo info)) return;
			foreach (KeyValuePair<float, string> ev in info.events)
			{
				bool passed = from < 0f ? ev.Key <= to : ev.Key > from && ev.Key <= to;
				if (passed && !destroyed && st.enabled) gameObject.SendMessage(ev.Value, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
