using UnityEngine;

namespace Synobex {
	/// <summary>
	/// Where the player is in water: the water is the trigger colliders on the Water layer. The feet,
	/// the chest (in water) and the head are tested; the depth is how far the chest is under the
	/// surface, the top of the water it is in.
	/// </summary>
	internal class WaterScan
	{
		readonly EntityPlayer player;
		Collider2D water;

		internal bool isFeetInWater { get; private set; }
		internal bool isInWater { get; private set; }
		internal bool isHeadInWater { get; private set; }

		internal WaterScan(EntityPlayer player)
		{
			this.player = player;
		}

		internal bool Scan()
		{
			Vector2 feet = player.physic.GetPlayerPosition();
			Vector2 chest = player.physic.GetChestPosition();
			Vector2 head = feet + new Vector2(0, player.BodySize().y);
			isFeetInWater = Physics2D.OverlapPoint(feet, Globals.layerInt_Water);
			water = Physics2D.OverlapPoint(chest, Globals.layerInt_Water);
			isInWater = water;
			isHeadInWater = Physics2D.OverlapPoint(head, Globals.layerInt_Water);
			return isInWater;
		}

		internal float GetPlayerDepth()
		{
			if (!water) {
				return 0;
			}
			return water.bounds.max.y - player.physic.GetChestPosition().y;
		}
	}
}
