using UnityEngine;

namespace Synobex {
	/// <summary>
	/// Looks in front of the player for a ledge: the top of something higher than the feet within
	/// reach, found with a ray down from above the head, and its face, found with a ray toward it
	/// just under the top. The corner is where the hands hold on.
	/// </summary>
	internal class LedgeFrontScan
	{
		/// <summary>
		/// How far in front of the feet the top is looked for, and how high above them.
		/// </summary>
		const float reach = .45f;
		const float probeHeight = 1.6f;
		/// <summary>
		/// The chest hangs this far back from the corner and this far below it.
		/// </summary>
		const float hangBack = .25f;
		const float hangBelow = .55f;
		const float grabAbove = .6f;

		readonly EntityPlayer player;

		internal Vector3 ledgeArmAnchor { get; private set; }
		internal Vector3 ledgeChestAnchor_Pos { get; private set; }
		internal float ledgeChestAnchor_RotZ { get; private set; }
		internal Transform ledgeMainObject { get; private set; }
		internal Collider2D cachedCollider { get; private set; }
		Collider2D ledgeCollider;

		internal LedgeFrontScan(EntityPlayer player)
		{
			this.player = player;
		}

		internal bool Scan()
		{
			int dir = player.direction.FacingModifier;
			Vector2 feet = player.physic.GetPlayerPosition();
			Vector2 above = feet + new Vector2(reach * dir, probeHeight);
			RaycastHit2D top = Physics2D.Raycast(above, -Vector2.up, probeHeight, Globals.layerGroundScan);
			// Something must stand higher than the feet, and there must be room above its top.
			if (!top || top.distance == 0 || top.point.y <= feet.y + .05f) {
				return false;
			}
			Vector2 under = new Vector2(feet.x, top.point.y - .05f);
			RaycastHit2D face = Physics2D.Raycast(under, new Vector2(dir, 0), reach + .1f, Globals.layerGroundScan);
			if (!face || face.collider != top.collider || face.distance == 0) {
				return false;
			}
			ledgeCollider = top.collider;
			ledgeMainObject = ledgeCollider.transform;
			ledgeArmAnchor = new Vector3(face.point.x, top.point.y, 0);
			ledgeChestAnchor_Pos = new Vector3(face.point.x - hangBack * dir, top.point.y - hangBelow, 0);
			ledgeChestAnchor_RotZ = 0;
			return true;
		}

		/// <summary>
		/// The corner is between the chest and a little above the head: it can be hung from.
		/// </summary>
		internal bool IsWithinLedgeDistance_GrabTo()
		{
			float chestY = player.physic.GetChestPosition().y;
			return ledgeArmAnchor.y >= chestY && ledgeArmAnchor.y <= chestY + grabAbove;
		}

		/// <summary>
		/// The corner is between the feet and the chest: it can be stepped over.
		/// </summary>
		internal bool IsWithinLedgeDistance_StepOver()
		{
			float chestY = player.physic.GetChestPosition().y;
			return ledgeArmAnchor.y > player.physic.GetPlayerPosition().y && ledgeArmAnchor.y < chestY;
		}

		/// <summary>
		/// Room for the body to hang against the face.
		/// </summary>
		internal bool CanMoveToLedge_Side()
		{
			return !player.playerScanOverlap.Scan(ledgeChestAnchor_Pos);
		}

		/// <summary>
		/// Room for the body to stand on the top.
		/// </summary>
		internal bool CanMoveToLedge_Top()
		{
			int dir = player.direction.FacingModifier;
			Vector2 chestOnTop = new Vector2(ledgeArmAnchor.x + .3f * dir, ledgeArmAnchor.y + .05f + player.ChestHeight());
			return !player.playerScanOverlap.Scan(chestOnTop);
		}

		internal void CacheColliderReference()
		{
			cachedCollider = ledgeCollider;
		}
	}
}
