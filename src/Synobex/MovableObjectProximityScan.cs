using UnityEngine;

namespace Synobex {
	/// <summary>
	/// Whether the player's body touches a movable object (a collider tagged Movable on the Dynamic
	/// layer) on the side it faces, the side it would drift into.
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
			float front = player.direction.FacingModifier * (size.x / 2 + skin);
			Vector2 min = feet + new Vector2(Mathf.Min(0, front), .05f);
			Vector2 max = feet + new Vector2(Mathf.Max(0, front), size.y);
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
