using UnityEngine;

namespace PrisaRia
{
	/// <summary>
	/// Blends the fog colour toward a target colour over a time, one step per MyUpdate. A time of 0
	/// snaps at the next MyUpdate.
	/// </summary>
	internal class ColorMixerFog
	{
		Color startColor;
		Color targetColor;
		float timeStarted;
		float duration;
		bool hasReachedDestination = true;

		internal void SetTargetColor(Color color, float duration)
		{
			startColor = RenderSettings.fogColor;
			targetColor = color;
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
			RenderSettings.fogColor = Color.Lerp(startColor, targetColor, t);
			hasReachedDestination = t >= 1f;
		}
	}
}
