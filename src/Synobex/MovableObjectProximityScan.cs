using UnityEngine;

namespace Synobex {
	/// <summary>
	/// Whether the player's body touches a movable object (a collider tagged Movable on the Dynamic
	/// layer) on either side.
	/// </summary>
	internal class MovableObjectProximityScan
	{
		const float skin = .05f;

		readonly EntityPlayer player;

		internal Collider2D foundCollider { get; private set; }

		internal MovableObjectProximityScan(EntityPlayer player)
		{
			this.player = player;
		}

		internal bool Scan()
		{
			Vector2 feet = player.physic.GetPlayerPosition();
			Vector2 size = player.BodySize();
			Vector2 min = feet + new Vector2(-size.x / 2 - skin, .05f);
			Vector2 max = feet + new Vector2(size.x / 2 + skin, size.y);
			foundCollider = null;
			foreach (Collider2D c in Physics2D.OverlapAreaAll(min, max, Globals.layerInt_Dynamic)) {
				if (!c.isTrigger && c.CompareTag("Movable")) {
					foundCollider = c;
					return true;
				}
			}
			return false;
		}
	}
}
