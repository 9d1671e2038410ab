/*
 * Maps a 2D collider to an id that tells entering objects apart. A collider with a
 * DummyEntityPlayer resolves to its EntityPlayer's instance id, so several colliders of one player
 * count as one; any other collider resolves to its own instance id.
 */
using UnityEngine;
using Synobex;


namespace Synobex{
	
	internal class CollisionHelper {
		internal static int GetOtherId(Collider2D other, TriggerCondition condition) {
			// Under the Player condition, colliders that are off the player layer or lack a
			// DummyEntityPlayer yield -1.
			if (condition == TriggerCondition.Player) {
				if (other.gameObject.layer != Globals.layer_Player) {
					return -1;
				}
				DummyEntityPlayer dummy	= other.GetComponent<DummyEntityPlayer>();
				if (!dummy) {
					return -1;
				}
				EntityPlayer player		= dummy.player;
				return player.GetInstanceID();
			}
			return other.GetInstanceID();
		}

		internal static int GetOtherId(Collider2D other) {
			DummyEntityPlayer dummy	= other.GetComponent<DummyEntityPlayer>();
			if (dummy) {
				EntityPlayer player		= dummy.player;
				return player.GetInstanceID();
			}
			return other.GetInstanceID();
		}
	}
}
