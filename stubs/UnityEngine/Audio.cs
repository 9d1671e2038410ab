// Stand-in for the Unity engine's audio, plain: an AudioSource plays its clip for the clip's length
// (a loop keeps playing), clips have a name and a length, mixers and snapshots store what they are
// set to. No sound is made.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length;
		/// <summary>A blank placeholder clip of that length.</summary>
		public static AudioClip Create(string name, float length) { return new AudioClip { name = name, length = length }; }
	}

	public sealed class AudioListener : Behaviour { }

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1f, pitch = 1f, spatialBlend, maxDistance = 500f;
		public AudioMixerGroup outputAudioMixerGroup;
		float startedAt = -1, offset;

		public void Play() { Play(0); }
		void Play(float from)
		{
			offset = from;
			startedAt = Time.unscaledTime;
		}
		public void Stop() { startedAt = -1; }
		float Elapsed { get { return startedAt < 0 ? 0 : offset + (Time.unscaledTime - startedAt) * Mathf.Abs(pitch); } }
		public bool isPlaying
		{
			get { return startedAt >= 0 && isActiveAndEnabled && clip != null && (loop || Elapsed < clip.length); }
		}
		public float time
		{
			get
			{
				if (clip == null || clip.length <= 0 || startedAt < 0) return 0;
				return loop ? Elapsed % clip.length : Mathf.Min(Elapsed, clip.length);
			}
			set { if (startedAt >= 0) Play(value); else offset = value; }
		}
	}
}

namespace UnityEngine.Audio
{
	public sealed class AudioMixer : Object
	{
		public AudioMixerSnapshot currentSnapshot;
	}

	public sealed class AudioMixerGroup : Object
	{
		public AudioMixer audioMixer;
	}

	public sealed class AudioMixerSnapshot : Object
	{
		public AudioMixer audioMixer;
		public void TransitionTo(float timeToReach) { if (audioMixer != null) audioMixer.currentSnapshot = this; }
	}
}
