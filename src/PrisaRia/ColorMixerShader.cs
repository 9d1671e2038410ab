using UnityEngine;

namespace PrisaRia
{
	/// <summary>
	/// Blends one colour property of a material toward a target colour over a time, one step per
	/// MyUpdate. A time of 0 snaps at once, so a blend set right after starts from that colour.
	/// </summary>
	public class ColorMixerShader
	{
		Material material;
		string colorProperty;
		Color startColor;
		Color targetColor;
		float timeStarted;
		float duration;
		internal bool hasReachedDestination { get; private set; }

		public ColorMixerShader(Material material, string colorProperty)
		{
			this.material = material;
			this.colorProperty = colorProperty;
			targetColor = material.GetColor(colorProperty);
			hasReachedDestination = true;
		}

		internal void SetTargetColor(Color color, float duration)
		{
			startColor = material.GetColor(colorProperty);
			targetColor = color;
			this.duration = duration;
			timeStarted = Time.time;
			hasReachedDestination = false;
			if (duration <= 0) {
				MyUpdate();
			}
		}

		internal void MyUpdate()
		{
			if (hasReachedDestination) {
				return;
			}
			float t = duration > 0 ? (Time.time - timeStarted) / duration : 1f;
			material.SetColor(colorProperty, Color.Lerp(startColor, targetColor, t));
			hasReachedDestination = t >= 1f;
		}
	}
}
