using UnityEngine;

namespace Synobex {
	/// <summary>
	/// Whether the player's body overlaps solid geometry, where it is or with its chest at a point.
	/// </summary>
	internal class PlayerScanOverlap
	{
		/// <summary>
		/// The body's box is shrunk by this much, so resting on or against a surface is no overlap.
		/// </summary>
		const float margin = .03f;

		readonly EntityPlayer player;

		internal PlayerScanOverlap(EntityPlayer player)
		{
			this.player = player;
		}

		internal bool Scan()
		{
			return Scan(player.physic.GetChestPosition());
		}

		internal bool Scan(Vector2 chestPosition)
		{
			Vector2 feet = chestPosition - new Vector2(0, player.ChestHeight());
			Vector2 half = new Vector2(player.BodySize().x / 2 - margin, 0);
			Vector2 min = feet - half + new Vector2(0, margin);
			Vector2 max = feet + half + new Vector2(0, player.BodySize().y - margin);
			foreach (Collider2D c in Physics2D.OverlapAreaAll(min, max, Globals.layerGroundScan)) {
				if (!c.isTrigger) {
					return true;
				}
			}
			return false;
		}
	}
}
