using UnityEngine;

namespace Synobex {
	/// <summary>
	/// Looks for the ground under the player: the highest solid in a thin strip just under the feet,
	/// as wide as the body. The slope is the rise between two rays down near the body's edges, which
	/// only counts when no steeper than a slope can be; a ray that starts inside something (a wall
	/// beside the player) finds nothing.
	/// </summary>
	internal class GroundScan
	{
		/// <summary>
		/// Rays start this far above the feet; ground counts this far below them.
		/// </summary>
		const float rayStart = .3f;
		const float groundReach = .1f;
		/// <summary>
		/// The edge rays sit this far either side of the middle, and reach this far below the feet
		/// to measure the slope.
		/// </summary>
		const float sideOffset = .24f;
		const float slopeReach = .6f;
		/// <summary>
		/// A higher difference between the edge hits is an obstacle, not a slope.
		/// </summary>
		const float maxRise = .55f;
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
			Collider2D ground = Under(feet);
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

			RaycastHit2D left = Cast(feet + new Vector2(-sideOffset, 0));
			RaycastHit2D right = Cast(feet + new Vector2(sideOffset, 0));
			if (left && right && Mathf.Abs(right.point.y - left.point.y) <= maxRise) {
				slope = Mathf.Atan2(right.point.y - left.point.y, sideOffset * 2) * Mathf.Rad2Deg;
			}
			AbsSlope = Mathf.Abs(slope);

			groundCollider = ground;
			groundRigidBody = groundCollider.attachedRigidbody;
			// A platform driven by script moves; a body left to gravity falls freely.
			hasMovingPlatform = groundRigidBody && groundRigidBody.isKinematic;
			hasFreefallPlatform = groundRigidBody && !groundRigidBody.isKinematic;
			hasRotatingCollider = groundRigidBody && groundRigidBody.angularVelocity != 0;
			SoundScan.Scan(groundCollider);
			return true;
		}

		/// <summary>
		/// Whether the feet touch the ground now, without changing what the last scan found.
		/// </summary>
		internal bool IsTouchingGround()
		{
			return Under(player.physic.GetPlayerPosition());
		}

		/// <summary>
		/// The solid whose top is highest in the strip under the feet, a little narrower than the
		/// body so that a wall it touches is not ground.
		/// </summary>
		Collider2D Under(Vector2 feet)
		{
			float half = player.BodySize().x / 2 - .02f;
			Collider2D found = null;
			foreach (Collider2D c in Physics2D.OverlapAreaAll(feet + new Vector2(-half, -groundReach), feet + new Vector2(half, .02f), Globals.layerGroundScan)) {
				if (!c.isTrigger && (found == null || c.bounds.max.y > found.bounds.max.y)) {
					found = c;
				}
			}
			return found;
		}

		RaycastHit2D Cast(Vector2 from)
		{
			RaycastHit2D hit = Physics2D.Raycast(from + Vector2.up * rayStart, -Vector2.up, rayStart + slopeReach, Globals.layerGroundScan);
			return hit.distance > 0 ? hit : default(RaycastHit2D);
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
