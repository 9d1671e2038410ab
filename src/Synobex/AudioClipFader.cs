/*
 * Fades one sound in and out over 0.2 seconds. Reset spawns the clip at the transform when there
 * is no live one and mutes it. FadeInSound and FadeOutSound then set a target volume and a start
 * time. Update, which the owner calls every frame, interpolates the volume linearly toward the
 * target and pushes it to the clip.
 */
using System;
using Synobex;
using UnityEngine;

namespace Synobex {

	/// <summary>
	/// This is used to fade on/off sounds.
	/// </summary>
	class AudioClipFader {

		AudioSpawn audioClip;
		float startVolume;
		float targetVolume;
		float currentVolume;
		float timeStartFade;
		bool isFadingIN;

		Enum clipName;
		Transform trans;
		internal AudioClipFader(Enum clipName, Transform trans) {
			this.clipName = clipName;
			this.trans = trans;

			// The check only logs an error. The fader is still built, and Reset still tries to
			// play the clip.
			if (clipName.ToString() == "None" || clipName.ToString() == "none") {
				global::Logger.Error("No audio clip specified!");
			}
		}

		internal float CurrentVolume {
			get { return currentVolume; }
		}

		internal void Reset() {
			isFadingIN = false;
			targetVolume = 0;
			currentVolume = 0;

			// The bool test also treats an object that reads as false as missing, as a destroyed
			// Unity object does, so such a clip is spawned again.
			if (audioClip == null || !audioClip) {
				audioClip = AudioBridge.PlayFx(clipName, trans);
			}

			if (audioClip == null || !audioClip) {
				return;
			}

			audioClip.SetVolume(0);
			startVolume = currentVolume;
		}

		internal void Update() {
			// Once the volume equals the target, the clip is no longer touched each frame.
			if (currentVolume != targetVolume) {
				// Example: 0.1 seconds into a fade from 0 to 0.8 gives a percent of 0.5 and a
				// volume of 0.4.
				float percent = (Time.time - timeStartFade) / 0.2f;

				if (percent > 1f) {
					percent = 1f;
				}
				if (isFadingIN) {
					currentVolume = Mathf.Lerp(startVolume, targetVolume, percent);
					if (currentVolume > targetVolume) {
						currentVolume = targetVolume;
					}
				} else {
					currentVolume = Mathf.Lerp(startVolume, targetVolume, percent);
					if (currentVolume < targetVolume) {
						currentVolume = targetVolume;
					}
				}

				if (audioClip != null) {
					audioClip.SetVolume(currentVolume);
				}
			}
		}

		internal void FadeInSound() {
			// Repeated calls while already fading in are ignored. Starting from currentVolume lets
			// a fade-out in progress turn around without a jump.
			if (!isFadingIN) {
				isFadingIN = true;
				// Needs Reset to have produced a clip first, because the target volume is read
				// from that clip.
				targetVolume = audioClip.GetDataVolume();
				timeStartFade = Time.time;
				startVolume = currentVolume;
			}
		}

		internal void FadeOutSound() {
			if (isFadingIN) {
				isFadingIN = false;
				targetVolume = 0;
				timeStartFade = Time.time;
				startVolume = currentVolume;
			}
		}
	}
}
