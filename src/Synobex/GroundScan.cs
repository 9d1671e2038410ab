using UnityEngine;

namespace Synobex {
	/// <summary>
	/// Looks for the ground under the player with three rays down: under the wheel and either side
	/// of it. The ground is what the middle ray hits (or a side ray at an edge); the slope is the
	/// rise between the side hits, which only counts when no higher than a step.
	/// </summary>
	internal class GroundScan
	{
		/// <summary>
		/// Rays start this far above the feet and reach this far below them.
		/// </summary>
		const float rayStart = .3f;
		const float groundReach = .1f;
		/// <summary>
		/// The side rays sit this far either side of the wheel.
		/// </summary>
		const float sideOffset = .2f;
		/// <summary>
		/// Higher differences between the side hits are an obstacle, not a slope.
		/// </summary>
		const float maxRise = .25f;
		/// <summary>
		/// Degrees above which the ground is a slope the player slides on.
		/// </summary>
		const float slopeLimit = 30f;

		readonly EntityPlayer player;

		internal bool onGround;
		internal bool hasMovingPlatform;
		internal bool hasFreefallPlatform;
		internal bool hasRotatingCollider;
		internal Collider2D groundCollider;
		internal Rigidbody2D groundRigidBody;
		internal float AbsSlope { get; private set; }
		/// <summary>
		/// Degrees, positive when the ground rises to the right.
		/// </summary>
		float slope;

		internal GroundScan(EntityPlayer player)
		{
			this.player = player;
		}

		internal bool Scan()
		{
			Vector2 feet = player.physic.GetPlayerPosition();
			RaycastHit2D middle = Cast(feet);
			RaycastHit2D left = Cast(feet + new Vector2(-sideOffset, 0));
			RaycastHit2D right = Cast(feet + new Vector2(sideOffset, 0));

			RaycastHit2D ground = middle ? middle : (left ? left : right);
			onGround = ground;
			slope = 0;
			if (!onGround) {
				groundCollider = null;
				groundRigidBody = null;
				hasMovingPlatform = false;
				hasFreefallPlatform = false;
				hasRotatingCollider = false;
				AbsSlope = 0;
				return false;
			}

			if (left && right && Mathf.Abs(right.point.y - left.point.y) <= maxRise) {
				slope = Mathf.Atan2(right.point.y - left.point.y, sideOffset * 2) * Mathf.Rad2Deg;
			}
			AbsSlope = Mathf.Abs(slope);

			groundCollider = ground.collider;
			groundRigidBody = groundCollider.attachedRigidbody;
			// A platform driven by script moves; a body left to gravity falls freely.
			hasMovingPlatform = groundRigidBody && groundRigidBody.isKinematic;
			hasFreefallPlatform = groundRigidBody && !groundRigidBody.isKinematic;
			hasRotatingCollider = groundRigidBody && groundRigidBody.angularVelocity != 0;
			SoundScan.Scan(groundCollider);
			return true;
		}

		RaycastHit2D Cast(Vector2 from)
		{
			return Physics2D.Raycast(from + Vector2.up * rayStart, -Vector2.up, rayStart + groundReach, Globals.layerGroundScan);
		}

		internal bool IsOnASlope()
		{
			return onGround && AbsSlope > slopeLimit;
		}

		internal bool SlopeLeftDownToRightUp()
		{
			return slope > 0;
		}

		/// <summary>
		/// The side the slope goes down to: 1 right, -1 left, 0 on flat ground.
		/// </summary>
		internal int SlopeDirection()
		{
			if (slope == 0) {
				return 0;
			}
			return slope > 0 ? -1 : 1;
		}

		/// <summary>
		/// Facing the side the slope rises to.
		/// </summary>
		internal bool IsGoingUpSlope()
		{
			return slope != 0 && player.direction.IsFacingRight == SlopeLeftDownToRightUp();
		}
	}
}
