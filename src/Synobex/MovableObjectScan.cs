using UnityEngine;

namespace Synobex {
	/// <summary>
	/// Finds a movable object's handle on one side of the player: a collider tagged Movable on the
	/// Dynamic layer within arm's reach at hand height.
	/// </summary>
	internal class MovableObjectScan
	{
		const float reach = .3f;

		readonly EntityPlayer player;

		internal Collider2D handleCollider { get; private set; }

		internal MovableObjectScan(EntityPlayer player)
		{
			this.player = player;
		}

		internal bool Scan(bool facingRight)
		{
			Vector2 hands = (Vector2)player.physic.GetPlayerPosition() + new Vector2(0, player.BodySize().y / 2);
			Vector2 dir = facingRight ? Vector2.right : -Vector2.right;
			RaycastHit2D hit = Physics2D.Raycast(hands, dir, player.BodySize().x / 2 + reach, Globals.layerInt_Dynamic);
			handleCollider = hit && hit.collider.CompareTag("Movable") ? hit.collider : null;
			return handleCollider;
		}
	}
}
