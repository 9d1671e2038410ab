/*
 * Shared base for the player's states. It caches the player, physics, input and state machine, and
 * provides helpers the states call every step: jump force calculation, ledge detection that
 * returns grab or step-over codes, bouncing off an invalid ledge, stopping motion against
 * movables, switching the body between physics and animation with time-based move and rotate
 * helpers, and hand IK placement.
 */
using UnityEngine;

namespace Synobex {
	class AIState_Player : AIState<AIStateType_Player>
	{
		/// <summary>
		/// Full vertical jump force, used as the jump limit and for a standing jump from Idle.
		/// </summary>
		const float jumpMax = 16;

		readonly EntityPlayer _player;
		readonly PlayerPhysic _playerPhysic;
		readonly PlayerInput _playerInput;
		readonly FsmEntity<AIStateType_Player> _fsm;
		/// <summary>
		/// Time of the last BounceOff, used for its 0.5 s cooldown.
		/// </summary>
		float lastBounce;
		/// <summary>
		/// Set by SetPhysicForAnimation(true); GetPercent measures elapsed time from it.
		/// </summary>
		protected float timeStartAnim;

		protected AIState_Player(EntityPlayer player, AIStateType_Player stateType) : base(stateType)
		{
			_playerPhysic = player.physic;
			_playerInput = player.input;
			_fsm = player.fsm;
			_player = player;
		}

		protected override void OnEnter() {}
		protected override void OnExit() {}

		protected EntityPlayer player{
			get{ return _player;}
		}

		protected PlayerInput input{
			get{ return _playerInput;}
		}

		protected PlayerPhysic physic{
			get{ return _playerPhysic;}
		}

		protected FsmEntity<AIStateType_Player> fsm{
			get{ return _fsm;}
		}

		internal void RemovePhysics()
		{
			physic.DisableColliders ();
			physic.DisableGravity (true);
			physic.StopAllMotion ();
		}

		/// <summary>
		/// Only Idle, Grounded_Walk, Grounded_Landing and Dance count as the ground.
		/// </summary>
		protected bool IsFromGround(){
			if (PreviousState == AIStateType_Player.Idle ||
				PreviousState == AIStateType_Player.Grounded_Walk ||
				PreviousState == AIStateType_Player.Grounded_Landing ||
				PreviousState == AIStateType_Player.Dance) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Probes from a point 0.155 ahead in the facing direction and 0.552 above the ledge
		/// anchor, finds and refines the highest ground below it, and returns that point raised by
		/// 0.4.
		/// </summary>
		protected Vector2 GetLedgeTopChestPosition()
		{
			int dir = player.direction.FacingModifier;
			Vector2 fromChest = new Vector2 (player.ledgeJoint.anchorTransform.position.x + .155f * dir, player.ledgeJoint.anchorTransform.position.y + .552f);

			Vector3 highestPoint = physic.GetHighestGroundFrom (fromChest);
			highestPoint = physic.RefineHighestGround (highestPoint);

			Debug.DrawLine (fromChest, highestPoint, Color.yellow, 1);
			return new Vector2 (highestPoint.x, highestPoint.y + .4f);
		}

		protected void Jump(bool checkForAngledWall, float modifier = 1)
		{
			// Uses the tracked velocity as the jump's base speed.
			Jump (checkForAngledWall, player.velocityTracker.GetVelocity (), modifier);
		}

		protected void Jump(bool checkForAngledWall, Vector2 velocity, float modifier = 1)
		{
			// get platform velocity affect first
			// capping speed for movable obj is probably not desireable
			if (player.groundScan.groundCollider && player.groundScan.groundCollider != null && player.groundScan.groundCollider.gameObject.layer == Globals.layer_Dynamic) {
				Rigidbody2D rb = player.groundScan.groundCollider.GetComponent<Rigidbody2D> ();
				if (rb) {
					physic.CapOvverideXY (8, 8);
				}
			}
			float platformX = 0;
			float platformY = 0;
			if (Globals.UseJumpModifierOnSlope) {
				bool climbing = player.groundScan.IsGoingUpSlope ();
				float slope = player.groundScan.AbsSlope;
				// The slope effect scales with the slope angle over 45, clamped to 0 to 1. A 22.5°
				// climb gives a vertical change of -3.5; the same descent gives +1 horizontally
				// and -1 vertically.
				float dampener = slope / 45;
				dampener = Mathf.Clamp (dampener, 0, 1);
				if (climbing) {
					platformY -= 7 * dampener;
				} else {
					platformX += 2 * dampener;
					platformY -= 2 * dampener;
				}
				// x reduced by slope more than y increased
			}

			float playerSpeedCap = 3; // slower than this speed and infinity jump
			float playerVelocity = velocity.magnitude;
			float inputModifier = player.input.GetAxisX01 ();
			// Speed plus 0.6 × horizontal input, capped at 3 and mapped to 0 to 2.5 horizontal
			// force. For example, speed 1.2 with full input gives 1.8, which maps to 1.5.
			playerVelocity += inputModifier * .6f;

			// soft jump set at 1.5 velocity to 2.5
			if(playerVelocity > playerSpeedCap) {
				playerVelocity = playerSpeedCap;
			}
			float jumpForceModifier = playerVelocity / playerSpeedCap * 2.5f;

			float jumpLimit = jumpMax;

			// Soft jump removes the horizontal force and lowers the vertical limit to 14.4 when
			// horizontal speed is above 0.5.
			if (Globals.UseSoftJump) {
				jumpForceModifier = 0;
				if (Mathf.Abs (physic.Velocity.x) > .5f) {
					jumpLimit *= .9f;
				}
			}

			float forceX = (jumpForceModifier + platformX) * modifier;
			float forceY = (jumpLimit + platformY) * modifier;

			// A jump from Idle with no horizontal velocity goes straight up at full force,
			// ignoring the slope effect and modifier.
			if (physic.Velocity.x == 0 && ID == AIStateType_Player.Idle) {
				forceX = 0;
				forceY = jumpMax;
			}

			// When jumpScan finds an angled wall, the chest is moved back 0.035 against the facing
			// and an impulse is applied along the scanned up vector, scaled 15 horizontally and 17
			// vertically.
			if (checkForAngledWall) {
				if (player.jumpScan.Scan ()) {
					Vector3 origin = physic.GetChestPosition (); // basically the center
					origin.x -= .035f * player.GetDirection ().FacingModifier;
					physic.MoveChestRigidBody (origin);
					Vector2 vector = player.jumpScan.upVector;
					if (player.jumpScan.isTop) {
						// upright
						forceX = vector.x * 15;
						forceY = vector.y * 17;

					}
					else {
						forceX = vector.x * 15;
						forceY = vector.y * 17;
					}



					physic.SetImpulseForce (forceX, forceY);
				}
				else {
					physic.Jump (forceX, forceY);
				} 
			}
			else {
				physic.Jump (forceX, forceY);
			}

			GroundScan gs = player.groundScan;
			// Jumping off a non-circle Movable with addForceOnJump gives it a torque impulse of 3.
			// Its sign depends on which side of the body's centre the player stands.
			if (gs.groundCollider && gs.groundCollider != null && gs.groundCollider.CompareTag ("Movable")) {
				if (gs.groundCollider is CircleCollider2D) {

				}
				else {
					MovableObject mo = gs.groundCollider.GetComponent<MovableObject> ();
					if (mo.addForceOnJump) {
						Rigidbody2D rb = player.groundScan.groundCollider.GetComponent<Rigidbody2D> ();

						Vector2 vector = player.physic.GetPlayerRigidBodyPosition ();
						int xMod = vector.x < rb.position.x ? 1 : -1;
						float forceX2 = 3 * xMod;
						rb.AddTorque (forceX2, ForceMode2D.Impulse);
					}
				}
			}
		}

		/// <summary>
		/// Checks the facing side first, then the opposite side.
		/// </summary>
		protected bool ScanForPullObject()
		{
			if (player.movableObjectScan.Scan (player.direction.IsFacingRight)) {
				return true;
			}
			if (player.movableObjectScan.Scan (!player.direction.IsFacingRight)) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// A ledge is within step range when its anchor is within 0.35 horizontally of the chest
		/// and at most 0.4 above the feet, or at most 0.2 when checkYDown is set. A ledge below the
		/// feet passes the height tests.
		/// </summary>
		internal bool IsLedgeWithinStepDistance(bool checkYDown = true)
		{
			Vector3 ledgeAnchor = player.ledgeFrontScan.ledgeArmAnchor;
			float xDif = Mathf.Abs(physic.GetChestPosition ().x - ledgeAnchor.x);
			if (xDif > .35f) {
				return false;
			}

			float difUp = ledgeAnchor.y - physic.GetPlayerPosition().y;
			if (difUp > .4f) {
				return false;
			}

			if (checkYDown && difUp > .2f) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns 0 for no action, 1 to grab the ledge from the side and 2 to step over its top.
		/// The ledge joint is connected before checking for room, and an invalid object or a lack
		/// of room calls BounceOff.
		/// </summary>
		internal int ShouldGrabLedge()
		{
			bool ledgeHit = player.ledgeFrontScan.Scan();
			if (ledgeHit) {
				if (player.ledgeFrontScan.IsWithinLedgeDistance_GrabTo()) {
					if (!IsLedgeValidObject()) {
						BounceOff ();
						return 0;
					}
					player.ledgeJoint.Connect();
					if (player.ledgeFrontScan.CanMoveToLedge_Side()) {
						return 1;
					}
					BounceOff ();

				}	else if (player.ledgeFrontScan.IsWithinLedgeDistance_StepOver()) {
					if (!IsLedgeValidObject ()) {
						BounceOff ();
						return 0;
					}
					player.ledgeJoint.Connect();
					if (player.ledgeFrontScan.CanMoveToLedge_Top()) {
						return 2;
					}
					BounceOff ();
				}
			}
			return 0;
		}

		const float BounceCooldown = .5f;

		/// <summary>
		/// Runs at most once per 0.5 s and only within 0.16 horizontally of the ledge anchor. It
		/// sets the wheel's horizontal velocity to 0.5 against the facing and keeps the vertical
		/// velocity.
		/// </summary>
		private void BounceOff()
		{
			Logger.Info("BOUNCE OFF");
			if (Time.time - lastBounce < BounceCooldown) {
				return;
			}
			float chestDistance = Mathf.Abs (physic.GetPlayerPosition ().x - player.ledgeFrontScan.ledgeArmAnchor.x);
			if (chestDistance > .16f) {
				return;
			}
			Vector2 vel = physic.Velocity;
			vel.x = player.GetDirection().FacingModifier * -.5f;
			physic.SetVelocityWheel(vel);
			lastBounce = Time.time;
		}

		/// <summary>
		/// Objects off the dynamic layer are always valid. Dynamic ones need a Movable tag with
		/// canGrabLedge set, or the GrabLedge tag.
		/// </summary>
		protected bool IsLedgeValidObject()
		{
			Transform obj = player.ledgeFrontScan.ledgeMainObject;
			if (obj.gameObject.layer == Globals.layer_Dynamic) {
				if (obj.CompareTag ("Movable")) {
					MovableObject mo = obj.GetComponent<MovableObject> ();
					if (mo.canGrabLedge) {
						return true;
					}
					else {
						return false;
					}
				}
				else if(obj.CompareTag("GrabLedge")) {
					return true;
				}
				else {
					return false;
				}
			}
			return true;
		}

		//---
		internal void CheckFeetInWater()
		{
			player.waterScan.Scan ();
			// Feet in water raise linear drag to 5; otherwise drag is reset every call.
			if (player.waterScan.isFeetInWater) {
				player.physic.SetLinearDrag (5);
			}
			else {
				player.physic.ResetLinearDrag();
			}
		}

		/// <summary>
		/// Both hands share the same x and y and are split in depth by 0.28, the left hand on the
		/// facing side and the right hand opposite.
		/// </summary>
		internal void SetHandToTarget_Handle(Vector3 pos) {
			int dir = player.direction.FacingModifier;

			float zDif = .28f;
			pos.z = zDif * dir;
			player.fullBodyBipedIK.solver.leftHandEffector.position = pos;

			Vector3 targetRight = pos;

			targetRight.z = zDif * -dir;
			player.fullBodyBipedIK.solver.rightHandEffector.position = targetRight;
			Debug.DrawLine(pos, targetRight, Color.black);
		}

		internal void SetHandToTarget(Vector3 pos) {
			int dir = player.direction.FacingModifier;
			// asthetic alignments
			pos.y -= .05f;
			if (player.direction.IsFacingRight) {
				pos.x -= .05f;
			}
			else {
				pos.x += .025f;
			}
			// high or lower actual placement and up to you but this is where hands will end up
			float zDif = .28f;
			pos.z = zDif * dir;
			player.fullBodyBipedIK.solver.leftHandEffector.position = pos;

			Vector3 targetRight = pos;
			targetRight.z = zDif * -dir;
			player.fullBodyBipedIK.solver.rightHandEffector.position = targetRight;
			Debug.DrawLine(pos, targetRight, Color.black);
		}

		/// <summary>
		/// return true if outside the player is touching a movable object
		/// </summary>
		internal bool StopMotionOnMovable()
		{
			// A stationary movable removes all motion, a moving one removes only wheel motion, and
			// a movable that allows pushing without a grab returns false with no change.
			if (player.movableObjectProximityScan.Scan ()) {
				MovableObject mo = player.movableObjectProximityScan.foundCollider.GetComponent<MovableObject> ();
				if (mo.playerCanPushWithoutGrab) {
					return false;
				}
				Rigidbody2D rb = player.movableObjectProximityScan.foundCollider.GetComponent<Rigidbody2D>();
				Vector2 mos = rb.velocity;
				if (mos.x == 0 && mos.y == 0) {
					physic.RemoveAllMotion ();
				}
				else {
					physic.RemoveWheelMotion ();
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// true makes the chest free to rotate, sets mass to 1, makes the chest kinematic and
		/// starts the animation clock; false restores the fixed angle, mass and dynamic body.
		/// </summary>
		protected void SetPhysicForAnimation(bool value) {
			if (value) {
				physic.SetChestFixedAngle (false);
				physic.SetMass (1);
				physic.SetKinematicChest ();
				timeStartAnim = Time.time;
			} else {
				physic.SetChestFixedAngle (true);
				physic.ResetMass ();
				physic.SetKinematic (false);
			}
		}

		protected float GetPercent(float speed){
			// Fraction of the duration elapsed since timeStartAnim, not clamped. For example, 0.25
			// s into a 0.5 s move gives 0.5.
			return (Time.time - timeStartAnim) / speed;
		}

		protected bool MovePlayer(Vector2 origin, Vector2 target, float speed, Vector2 offset)
		{
			float percent=GetPercent(speed);
			// At 1 or more, the chest snaps exactly to target plus offset and the method reports
			// the move as finished.
			if (percent >= 1) {
				physic.MoveChestRigidBody(target+offset);
				return true;
			}
			Vector2 pos = Vector2.Lerp(origin,target,percent);
			physic.MoveChestRigidBody(pos+offset);
			return false;
		}

		protected bool RotatePlayer(float origin, float target, float speed)
		{
			float percent=GetPercent(speed);

			if (percent >= 1) {
				physic.RotateChest(target);
				return true;
			}
			else {
				// LerpAngle takes the shorter way around, so 350° to 10° passes through 0°.
				float ang = Mathf.LerpAngle(origin,target,percent);
				physic.RotateChest(ang);
				return false;
			}
		}

		protected void KeepOnGround()
		{
			// Snaps to the ground only while standing on a moving platform.
			if (player.groundScan.onGround) {
				if (player.groundScan.hasMovingPlatform) {
					physic.SnapToGround (false);
				}
			}
		}
	}
}
