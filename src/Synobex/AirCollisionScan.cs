using UnityEngine;

namespace Synobex {
	/// <summary>
	/// Whether the player, in the air, is against a wall on the side it faces: its wheel then stops
	/// pushing into it.
	/// </summary>
	internal class AirCollisionScan
	{
		const float skin = .05f;

		readonly EntityPlayer player;

		internal AirCollisionScan(EntityPlayer player)
		{
			this.player = player;
		}

		internal bool Scan()
		{
			int dir = player.direction.FacingModifier;
			Vector2 feet = player.physic.GetPlayerPosition();
			Vector2 size = player.BodySize();
			float reach = size.x / 2 + skin;
			foreach (float height in new[] { .1f, size.y / 2, size.y - .1f }) {
				if (Physics2D.Raycast(feet + new Vector2(0, height), new Vector2(dir, 0), reach, Globals.layerGroundScan)) {
					return true;
				}
			}
			return false;
		}
	}
}
