using UnityEngine;

namespace Synobex {
	/// <summary>
	/// Holds the movable object the player has taken by its handle.
	/// </summary>
	internal class MovableObjectJoint
	{
		readonly EntityPlayer player;

		internal MovableObject movableObject { get; private set; }

		internal MovableObjectJoint(EntityPlayer player)
		{
			this.player = player;
		}

		/// <summary>
		/// Takes the object whose handle the movable scan last found; false when there is none.
		/// </summary>
		internal bool TryToConnect()
		{
			Collider2D handle = player.movableObjectScan.handleCollider;
			movableObject = handle ? handle.GetComponentInParent<MovableObject>() : null;
			return movableObject;
		}
	}
}
