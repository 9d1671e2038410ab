using UnityEngine;

namespace Synobex {
	/// <summary>
	/// The robot's body: one rigid body at the feet carrying the chest and the motion wheel. The wheel
	/// is a motor: on the ground it drives the body toward the input speed, with the grip the
	/// friction gives; released, it rolls free down a slope. In the air only air control acts. For
	/// scripted moves the body is made kinematic and its chest follows an anchor kept under a tracked
	/// Transform, so a moving ledge or carrier takes the player along.
	/// </summary>
	internal class PlayerPhysic
	{
		const float runSpeed = 4f;
		const float groundAcceleration = 25f;
		const float airAcceleration = 12f;
		const float climbSpeed = 2f;
		/// <summary>
		/// Speed a torque of 1 on the wheel gives the body; a positive torque rolls it left.
		/// </summary>
		const float torqueToSpeed = .05f;
		const float cappedWheelSpeed = 2f;
		const float defaultMass = 2f;
		const float defaultGravityScale = 2f;
		const float defaultDrag = 0f;
		const float defaultFriction = 1f;

		readonly EntityPlayer player;
		readonly Rigidbody2D body;
		readonly Collider2D[] colliders;

		float wheelInput;
		float wheelResistance;
		bool wheelReleased;
		bool wheelCapped;
		float friction = defaultFriction;
		float gravityScale = defaultGravityScale;
		bool gravityDisabled;

		Transform tracked;
		bool trackRotation;
		Vector3 animStart, animEnd;
		float animStartAngle, animEndAngle;
		internal Transform trackChestAnchor { get; private set; }
		internal Transform trackAnimationTmp { get; private set; }

		internal PlayerPhysic(EntityPlayer player, Rigidbody2D body, Collider2D[] colliders)
		{
			this.player = player;
			this.body = body;
			this.colliders = colliders;
			trackChestAnchor = new GameObject("TrackChestAnchor").transform;
			trackAnimationTmp = new GameObject("TrackAnimationTmp").transform;
			foreach (Collider2D a in colliders) {
				foreach (Collider2D b in colliders) {
					if (a != b) {
						Physics2D.IgnoreCollision(a, b);
					}
				}
			}
			body.fixedAngle = true;
			ResetMass();
			ResetGravityScale();
			ResetLinearDrag();
		}

		//-------------------------------------------------------------
		// Where the player is
		//-------------------------------------------------------------
		internal Vector2 Velocity { get { return body.velocity; } }
		internal Vector2 GetPlayerRigidBodyPosition() { return body.position; }
		/// <summary>
		/// The feet.
		/// </summary>
		internal Vector3 GetPlayerPosition() { return body.transform.position; }
		internal Vector3 GetChestPosition() { return player.chest.position; }
		internal Rigidbody2D GetRigidBody_Wheel() { return body; }

		/// <summary>
		/// The first ground straight down from a point, within 3; the point itself if none.
		/// </summary>
		internal Vector3 GetHighestGroundFrom(Vector3 from)
		{
			RaycastHit2D hit = Physics2D.Raycast(from, -Vector2.up, 3f, Globals.layerGroundScan);
			return hit ? (Vector3)hit.point : from;
		}

		/// <summary>
		/// Settles a ground point onto the surface with a short ray from just above it.
		/// </summary>
		internal Vector3 RefineHighestGround(Vector3 point, bool fromAbove = true)
		{
			Vector2 from = (Vector2)point + Vector2.up * (fromAbove ? .1f : 0f);
			RaycastHit2D hit = Physics2D.Raycast(from, -Vector2.up, .2f, Globals.layerGroundScan);
			return hit ? (Vector3)hit.point : point;
		}

		//-------------------------------------------------------------
		// The wheel
		//-------------------------------------------------------------

		/// <summary>
		/// Sets the wheel to the horizontal input times value (or to value itself when the input is
		/// not used). True when it moves.
		/// </summary>
		internal bool InputMoveX(float value, bool useInput = true)
		{
			wheelInput = useInput ? player.input.AxisX * value : value;
			return wheelInput != 0;
		}

		internal void SetWheelSpeed(float value) { wheelInput = value; }
		internal void AddWheelResistance(float value) { wheelResistance = Mathf.Clamp01(wheelResistance + value); }
		internal void ResetWheelResistance() { wheelResistance = 0; }
		internal void CapWheelRotation(bool hasCap) { wheelCapped = hasCap; }
		internal void ReleaseWheel() { wheelReleased = true; }

		internal void ResetWheel()
		{
			wheelReleased = false;
			wheelResistance = 0;
		}

		internal void ApplyTorqueNow(float torque)
		{
			Vector2 v = body.velocity;
			v.x -= torque * torqueToSpeed;
			body.velocity = v;
		}

		internal void RemoveWheelMotion()
		{
			wheelInput = 0;
		}

		internal void StopAllMotion()
		{
			wheelInput = 0;
			body.velocity = Vector2.zero;
			body.angularVelocity = 0;
		}

		internal void RemoveAllMotion()
		{
			StopAllMotion();
		}

		/// <summary>
		/// In the air the input steers the body toward the run speed, more gently than the wheel.
		/// </summary>
		internal void UpdateAirControl()
		{
			if (wheelInput == 0 || body.isKinematic) {
				return;
			}
			Vector2 v = body.velocity;
			v.x = Mathf.MoveTowards(v.x, wheelInput * runSpeed, airAcceleration * Time.deltaTime);
			body.velocity = v;
		}

		/// <summary>
		/// Run after the state's physics step: the wheel drives or rolls the body while it touches
		/// the ground, and a tracked chest is moved to its anchor.
		/// </summary>
		internal void MyFixedUpdate()
		{
			if (tracked) {
				UpdateTrack();
				return;
			}
			if (body.isKinematic || !player.groundScan.IsTouchingGround()) {
				return;
			}
			Vector2 v = body.velocity;
			if (wheelReleased) {
				// Rolling free: gravity along the slope pulls the body down it.
				GroundScan ground = player.groundScan;
				if (ground.IsOnASlope()) {
					float angle = ground.AbsSlope * Mathf.Deg2Rad;
					float pull = -Physics2D.gravity.y * body.gravityScale * Mathf.Sin(angle) * Mathf.Cos(angle);
					v.x += ground.SlopeDirection() * pull * Time.deltaTime;
				}
			}
			else {
				float target = wheelInput * runSpeed * (1 - wheelResistance);
				v.x = Mathf.MoveTowards(v.x, target, groundAcceleration * Mathf.Clamp01(friction) * Time.deltaTime);
			}
			if (wheelCapped) {
				v.x = Mathf.Clamp(v.x, -cappedWheelSpeed, cappedWheelSpeed);
			}
			body.velocity = v;
		}

		internal void MoveWheelOverride(Vector3 position)
		{
			Vector3 offset = body.transform.position - player.motionWheel.position;
			body.position = position + offset;
		}

		internal void SetVelocityWheel(Vector2 velocity)
		{
			body.velocity = velocity;
		}

		/// <summary>
		/// Moves the chest along a ladder by the axis; true when it moved.
		/// </summary>
		internal bool InputClimbMoveY(Vector3 direction, float axis)
		{
			if (axis == 0) {
				return false;
			}
			Vector3 step = direction.normalized * axis * climbSpeed * Time.deltaTime;
			// Held on the ladder, the chest's anchor climbs, or the track pulls the chest back.
			if (tracked) {
				trackChestAnchor.position += step;
			}
			MoveChestRigidBody(GetChestPosition() + step);
			return true;
		}

		//-------------------------------------------------------------
		// Jumps and forces
		//-------------------------------------------------------------
		internal void Jump(float x, float y)
		{
			Jump(x, y, player.direction.IsFacingRight);
		}

		/// <summary>
		/// An upward impulse, x toward the side given; the fall so far is cancelled first.
		/// </summary>
		internal void Jump(float x, float y, bool facingRight)
		{
			SetImpulseForce(facingRight ? x : -x, y);
		}

		/// <summary>
		/// Given to the velocity, so that it holds when the body is still kinematic (a jump off a
		/// ladder, whose state lets go of the body as it leaves).
		/// </summary>
		internal void SetImpulseForce(float x, float y)
		{
			Vector2 v = body.velocity;
			v.y = 0;
			body.velocity = v + new Vector2(x, y) / body.mass;
		}

		internal void CapOvverideXY(float x, float y)
		{
			Vector2 v = body.velocity;
			v.x = Mathf.Clamp(v.x, -x, x);
			v.y = Mathf.Clamp(v.y, -y, y);
			body.velocity = v;
		}

		internal void Swim(float x, float y)
		{
			body.AddForce(new Vector2(x, y));
		}

		internal void SwimPulse(float x, float y)
		{
			body.AddForce(new Vector2(x, y), ForceMode2D.Impulse);
		}

		//-------------------------------------------------------------
		// Body settings
		//-------------------------------------------------------------
		internal void SetFriction(float value) { friction = value; }
		internal void ResetFriction() { friction = defaultFriction; }
		internal void SetMass(float value) { body.mass = value; }
		internal void ResetMass() { body.mass = defaultMass; }
		internal void SetLinearDrag(float value) { body.drag = value; }
		internal void ResetLinearDrag() { body.drag = defaultDrag; }

		internal void SetGravityScale(float value)
		{
			gravityScale = value;
			body.gravityScale = gravityDisabled ? 0 : value;
		}

		internal void ResetGravityScale()
		{
			SetGravityScale(defaultGravityScale);
		}

		internal void DisableGravity(bool value)
		{
			gravityDisabled = value;
			body.gravityScale = value ? 0 : gravityScale;
		}

		internal void SetKinematic(bool value)
		{
			body.isKinematic = value;
			if (value) {
				body.velocity = Vector2.zero;
			}
		}

		internal void SetKinematicChest()
		{
			SetKinematic(true);
		}

		internal void SetChestFixedAngle(bool value)
		{
			body.fixedAngle = value;
		}

		/// <summary>
		/// Holds the body upright.
		/// </summary>
		internal void FixRotation(bool value)
		{
			if (value) {
				body.angularVelocity = 0;
				body.rotation = 0;
			}
			body.fixedAngle = value || body.fixedAngle;
		}

		internal void DisableColliders()
		{
			foreach (Collider2D c in colliders) {
				c.enabled = false;
			}
		}

		internal void ResetColliders()
		{
			foreach (Collider2D c in colliders) {
				c.enabled = true;
			}
		}

		internal void IgnoreCollision(Collider2D other, bool ignore)
		{
			foreach (Collider2D c in colliders) {
				Physics2D.IgnoreCollision(c, other, ignore);
			}
		}

		/// <summary>
		/// Puts the feet on the ground found under them; the vertical speed is dropped unless kept.
		/// </summary>
		internal void SnapToGround(bool keepVelocity)
		{
			Vector2 feet = GetPlayerPosition();
			RaycastHit2D hit = Physics2D.Raycast(feet + Vector2.up * .3f, -Vector2.up, .5f, Globals.layerGroundScan);
			if (!hit) {
				return;
			}
			body.position = new Vector2(feet.x, hit.point.y);
			if (!keepVelocity) {
				Vector2 v = body.velocity;
				v.y = 0;
				body.velocity = v;
			}
		}

		//-------------------------------------------------------------
		// The chest
		//-------------------------------------------------------------

		/// <summary>
		/// Moves the body so that the chest is at the position.
		/// </summary>
		internal void MoveChestRigidBody(Vector3 position)
		{
			Vector2 delta = (Vector2)position - (Vector2)GetChestPosition();
			body.position += delta;
		}

		internal void RotateChest(float angle)
		{
			Vector3 e = player.chest.eulerAngles;
			e.z = angle;
			player.chest.eulerAngles = e;
		}

		//-------------------------------------------------------------
		// Tracking a Transform
		//-------------------------------------------------------------

		/// <summary>
		/// From now on the chest keeps where it is relative to the target, and moves (and turns, with
		/// trackRotation) with it. The joints are part of the one body here, so forcing them changes
		/// nothing.
		/// </summary>
		internal void Track(Transform target, bool trackRotation, bool forceWalkJoint, bool forceGeneratorJoint)
		{
			tracked = target;
			this.trackRotation = trackRotation;
			trackChestAnchor.SetParent(target);
			trackChestAnchor.position = GetChestPosition();
			trackChestAnchor.rotation = player.chest.rotation;
			trackAnimationTmp.SetParent(target);
			trackAnimationTmp.position = GetChestPosition();
		}

		internal void RemoveTrack()
		{
			tracked = null;
			trackChestAnchor.SetParent(null);
			trackAnimationTmp.SetParent(null);
		}

		void UpdateTrack()
		{
			MoveChestRigidBody(trackChestAnchor.position);
			if (trackRotation) {
				RotateChest(trackChestAnchor.eulerAngles.z);
			}
		}

		/// <summary>
		/// Starts a scripted move of the chest from where it is to the target and angle, both kept
		/// relative to the tracked Transform.
		/// </summary>
		internal void SetTrackedAnimationFromCurrentPosition(Vector3 target, float angle)
		{
			trackChestAnchor.position = GetChestPosition();
			animStart = trackChestAnchor.localPosition;
			animEnd = tracked ? tracked.InverseTransformPoint(target) : target;
			animStartAngle = player.chest.eulerAngles.z;
			animEndAngle = angle;
		}

		internal bool UpdateTrackedAnimationPosition(float percent)
		{
			trackChestAnchor.localPosition = Vector3.Lerp(animStart, animEnd, Mathf.Clamp01(percent));
			UpdateTrack();
			return percent >= 1;
		}

		/// <summary>
		/// Turns the chest toward the end angle measured from the tracked Transform.
		/// </summary>
		internal bool UpdateTrackedAnimationRotation(float percent)
		{
			float parent = tracked ? tracked.eulerAngles.z : 0;
			RotateChest(Mathf.LerpAngle(animStartAngle, animEndAngle + parent, Mathf.Clamp01(percent)));
			return percent >= 1;
		}

		/// <summary>
		/// Turns the chest toward the end angle in the world.
		/// </summary>
		internal bool UpdateTrackedAnimationRotationGlobal(float percent)
		{
			RotateChest(Mathf.LerpAngle(animStartAngle, animEndAngle, Mathf.Clamp01(percent)));
			return percent >= 1;
		}

		internal float GetTrackAnimAngle()
		{
			return player.chest.eulerAngles.z;
		}
	}
}
