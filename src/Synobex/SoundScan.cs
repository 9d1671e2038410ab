using System;
using UnityEngine;

namespace Synobex {
	/// <summary>
	/// The kind of surface the ground scan last found under the player, read by the landing sounds.
	/// A ground collider's tag names its surface (Soil, Metal, Damp, Organic); any other tag is None.
	/// </summary>
	internal static class SoundScan
	{
		internal static InteractionSoundType soundType;

		internal static void Scan(Collider2D ground)
		{
			InteractionSoundType found;
			soundType = Enum.TryParse(ground.tag, out found) ? found : InteractionSoundType.None;
		}
	}
}
