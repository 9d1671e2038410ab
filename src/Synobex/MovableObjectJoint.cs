using UnityEngine;

namespace Synobex {
	/// <summary>
	/// Holds the movable object the player has taken by its handle.
	/// </summary>
	internal class MovableObjectJoint
	{
		readonly EntityPlayer player;

		internal MovableObject movableObject { get; private set; }
		Rigidbody2D body;
		/// <summary>
		/// Where the object stands from the player's feet, along x, when taken.
		/// </summary>
		float offsetX;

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
			if (movableObject) {
				body = movableObject.GetComponent<Rigidbody2D>();
				offsetX = movableObject.transform.position.x - player.physic.GetPlayerPosition().x;
			}
			return movableObject;
		}

		/// <summary>
		/// Keeps the object where it was taken beside the player, run after the player's step is
		/// set: where the object was stopped (or moved by its own script) the player is brought back
		/// beside it, and a body left to physics takes the player's speed for the coming step.
		/// </summary>
		internal void Hold()
		{
			float lag = movableObject.transform.position.x - offsetX - player.physic.GetPlayerPosition().x;
			if (Mathf.Abs(lag) > .001f) {
				player.physic.MoveChestRigidBody(player.physic.GetChestPosition() + new Vector3(lag, 0, 0));
			}
			if (body && !body.isKinematic) {
				body.velocity = new Vector2(player.physic.Velocity.x, body.velocity.y);
			}
		}

		/// <summary>
		/// Lets go: a body left to physics stops there, as the ground's friction would stop it.
		/// </summary>
		internal void Disconnect()
		{
			if (body && !body.isKinematic) {
				body.velocity = new Vector2(0, body.velocity.y);
			}
			movableObject = null;
			body = null;
		}
	}
}
