// Stand-in for the Unity engine's animation: Animation holds named clips with a length; a played
// clip plays for its length at its speed (queued clips follow, a looping clip keeps playing), and
// the host's loop advances it each frame. Nothing is posed. Animator stores its parameters.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public sealed class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public sealed class AnimationState
	{
		public AnimationClip clip;
		public float time, speed = 1f;
		public float length { get { return clip.length; } }
		internal bool playing;
	}

	public sealed class Animation : Behaviour
	{
		public AnimationClip clip;
		public AnimationClip[] clips = new AnimationClip[0];
		public WrapMode wrapMode;
		[System.NonSerialized] Dictionary<string, AnimationState> states;
		[System.NonSerialized] List<string> queue;

		Dictionary<string, AnimationState> States
		{
			get
			{
				if (states != null) return states;
				states = new Dictionary<string, AnimationState>();
				queue = new List<string>();
				foreach (var c in clips.Concat(new[] { clip }).Where(c => c != null)) states[c.name] = new AnimationState { clip = c };
				return states;
			}
		}

		public AnimationState this[string name] { get { return States.TryGetValue(name, out var s) ? s : null; } }
		public void AddClip(AnimationClip c, string name)
		{
			States[name] = new AnimationState { clip = c };
			clips = clips.Concat(new[] { c }).ToArray();
		}

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode)
		{
			var s = this[name];
			if (s == null) return false;
			foreach (var other in States.Values) other.playing = false;
			queue.Clear();
			if (!s.playing || s.time >= s.length) s.time = s.speed < 0 ? s.length : 0;
			s.playing = true;
			return true;
		}
		/// <summary>
		/// The fadeLength is ignored here and in CrossFadeQueued, so the clip starts at full weight
		/// at once, unlike Unity, which blends it in over that many seconds.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public AnimationState CrossFadeQueued(string name, float fadeLength) { return CrossFadeQueued(name, fadeLength, QueueMode.CompleteOthers); }
		public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode mode)
		{
			if (mode == QueueMode.PlayNow || !isPlaying) Play(name);
			else queue.Add(name);
			return this[name];
		}
		public void Stop() { foreach (var s in States.Values) { s.playing = false; s.time = 0; } queue?.Clear(); }
		public void Rewind() { foreach (var s in States.Values) s.time = 0; }
		public void Rewind(string name) { var s = this[name]; if (s != null) s.time = 0; }
		public bool IsPlaying(string name) { var s = this[name]; return s != null && s.playing; }
		public bool isPlaying { get { return States.Values.Any(s => s.playing); } }

		// Advanced by the host's loop once a frame.
		internal void Tick(float dt)
		{
			foreach (var s in States.Values.Where(s => s.playing).ToArray())
			{
				s.time += dt * s.speed;
				var mode = s.clip.wrapMode != WrapMode.Default ? s.clip.wrapMode : wrapMode;
				if (mode == WrapMode.Loop) continue;
				if (s.time < s.length && s.time >= 0) continue;
				s.playing = false;
				s.time = 0;
				if (queue.Count > 0)
				{
					var next = queue[0];
					queue.RemoveAt(0);
					var nextState = this[next];
					if (nextState != null) { nextState.time = 0; nextState.playing = true; }
				}
			}
		}
	}

	/// <summary>
	/// In this stub an Animator only stores bool parameters and its speed, and no state machine
	/// runs, so setting a parameter starts nothing, unlike Unity.
	/// </summary>
	public sealed class Animator : Behaviour
	{
		readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		public float speed = 1f;
		public static int StringToHash(string name)
		{
			unchecked
			{
				int h = 23;
				foreach (var ch in name) h = h * 31 + ch;
				return h;
			}
		}
		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public void SetBool(int id, bool value) { parameters[id] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { return parameters.TryGetValue(id, out var v) && (bool)v; }
		/// <summary>Parameters switch states at once here: no layer is ever between two states.</summary>
		public bool IsInTransition(int layer) { return false; }
	}
}
