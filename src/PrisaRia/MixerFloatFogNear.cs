using UnityEngine;

namespace PrisaRia
{
	/// <summary>
	/// Blends where the fog starts.
	/// </summary>
	internal class MixerFloatFogNear : MixerFloatFog
	{
		protected override void Apply(float distanceFromCamera)
		{
			RenderSettings.fogStartDistance = distanceFromCamera;
		}
	}
}
