using UnityEngine;

namespace PrisaRia
{
	/// <summary>
	/// Blends where the fog is full.
	/// </summary>
	internal class MixerFloatFogFar : MixerFloatFog
	{
		protected override void Apply(float distanceFromCamera)
		{
			RenderSettings.fogEndDistance = distanceFromCamera;
		}
	}
}
