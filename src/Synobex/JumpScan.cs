using UnityEngine;

namespace Synobex {
	/// <summary>
	/// Whether the player stands against a leaning wall it can jump up along: something solid just
	/// in front of the chest that is turned neither upright nor flat. upVector runs up the wall;
	/// isTop is set when the wall also reaches the head.
	/// </summary>
	internal class JumpScan
	{
		const float reach = .35f;
		const float minLean = 10f;
		const float maxLean = 80f;

		readonly EntityPlayer player;

		internal Vector2 upVector { get; private set; }
		internal bool isTop { get; private set; }

		internal JumpScan(EntityPlayer player)
		{
			this.player = player;
		}

		internal bool Scan()
		{
			Vector2 dir = new Vector2(player.direction.FacingModifier, 0);
			Vector2 chest = player.physic.GetChestPosition();
			RaycastHit2D hit = Physics2D.Raycast(chest, dir, reach, Globals.layerGroundScan);
			if (!hit) {
				return false;
			}
			float lean = Mathf.Abs(Mathf.DeltaAngle(hit.transform.eulerAngles.z, 0));
			if (lean > 90) {
				lean = 180 - lean;
			}
			if (lean < minLean || lean > maxLean) {
				return false;
			}
			upVector = ((Vector2)hit.transform.up).normalized;
			Vector2 head = (Vector2)player.physic.GetPlayerPosition() + new Vector2(0, player.BodySize().y);
			isTop = Physics2D.Raycast(head, dir, reach, Globals.layerGroundScan);
			return true;
		}
	}
}
