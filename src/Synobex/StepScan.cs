using UnityEngine;

namespace Synobex {
	/// <summary>
	/// The step in front of the player: the ledge the front scan last found, seen as something to
	/// step over, and how high its corner stands above the ground before it.
	/// </summary>
	internal class StepScan
	{
		readonly EntityPlayer player;

		internal StepScan(EntityPlayer player)
		{
			this.player = player;
		}

		internal GameObject stepObject { get { return player.ledgeFrontScan.ledgeMainObject.gameObject; } }
		internal Vector2 ledgePoint { get { return player.ledgeFrontScan.ledgeArmAnchor; } }

		internal float cornerDistanceFromGround
		{
			get
			{
				int dir = player.direction.FacingModifier;
				Vector2 beforeCorner = ledgePoint - new Vector2(.05f * dir, .05f);
				RaycastHit2D ground = Physics2D.Raycast(beforeCorner, -Vector2.up, 5f, Globals.layerGroundScan);
				return ground ? ledgePoint.y - ground.point.y : ledgePoint.y - player.physic.GetPlayerPosition().y;
			}
		}
	}
}
