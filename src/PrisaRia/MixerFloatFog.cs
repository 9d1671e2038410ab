using UnityEngine;

namespace PrisaRia
{
	/// <summary>
	/// Blends a fog distance toward a target over a time, one step per MyUpdate; a time of 0 snaps at
	/// the next MyUpdate. Values are taken from the play plane (z 0): the fog gets them from the
	/// camera, so a camera at z -10 puts a value of 5 at 15.
	/// </summary>
	internal abstract class MixerFloatFog
	{
		float value;
		float startValue;
		float targetValue;
		float timeStarted;
		float duration;
		float cameraZ;
		bool hasReachedDestination = true;

		internal void SetCameraDistance(float cameraZ)
		{
			this.cameraZ = cameraZ;
			Apply(value - cameraZ);
		}

		internal void SetTarget(float target, float duration)
		{
			startValue = value;
			targetValue = target;
			this.duration = duration;
			timeStarted = Time.time;
			hasReachedDestination = false;
		}

		internal void MyUpdate()
		{
			if (hasReachedDestination) {
				return;
			}
			float t = duration > 0 ? (Time.time - timeStarted) / duration : 1f;
			value = Mathf.Lerp(startValue, targetValue, t);
			Apply(value - cameraZ);
			hasReachedDestination = t >= 1f;
		}

		protected abstract void Apply(float distanceFromCamera);
	}
}
