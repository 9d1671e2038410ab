using UnityEngine;

namespace Synobex {
	/// <summary>
	/// Standing still on the ground. It also keeps the player attached to rotating colliders
	/// through a pair of tracking objects.
	/// </summary>
	class AIState_Idle : AIState_Player
	{
		GameObject trackCube;
		GameObject trackCube_Robot;
		//-------------------------------------------------------------
		// Internal
		//-------------------------------------------------------------
		internal AIState_Idle(EntityPlayer player) : this(player, AIStateType_Player.Idle) {}

		/// <summary>
		/// Each state instance creates its own tracking pair, and the pair lives as long as the
		/// state. The child keeps the wheel's offset from the collider's origin.
		/// </summary>
		internal AIState_Idle(EntityPlayer player, AIStateType_Player id) : base(player, id)
		{
			trackCube = new GameObject("TrackCube");
			trackCube_Robot = new GameObject ("TrackCube_Robot");
			trackCube_Robot.transform.SetParent (trackCube.transform);
		}
		//-------------------------------------------------------------
		// Overriden setup functions
		//-------------------------------------------------------------

		protected override void OnEnter()
		{
			base.OnEnter();

			// This reads the moving-platform flag from the previous scan, before the rescan below.
			// OnExit always unpauses the IK.
			if (player.groundScan.hasMovingPlatform) {
				player.grounderFBBIK.pauseUpdates = true;
			}

			// player can enter idle state without surrouding grid
			player.groundScan.Scan();
			// player friction must be high when static on surface ? Might also want to do this on lift surface because friction messes up that velocity calc
			if (player.groundScan.hasMovingPlatform) {
				// Friction is raised on moving and free-fall platforms so the player does not
				// slide while standing on them.
				physic.SetFriction(300);
			}
			else if (player.groundScan.hasFreefallPlatform) {
				physic.SetFriction(1000);
			}
			bool resetVelocity = true;
			// On a Dynamic-layer body moving faster than 0.2, the current velocity is kept. In
			// every other case all motion is stopped.
			if(player.groundScan.onGround && player.groundScan.groundCollider.gameObject.layer == Globals.layer_Dynamic && player.groundScan.groundRigidBody) {
				Vector2 vel = player.groundScan.groundRigidBody.velocity;
				float mag = vel.magnitude;
				if (mag > .2f) {
					resetVelocity = false;
				}
				else {
				}
			}
			if (resetVelocity) {
				physic.StopAllMotion();
			}
			player.SetGrounderFBBIK(1);
			physic.FixRotation(true);

			// player can enter idle state without anim
			PlayStateAnim();


			// since animation no longer handles
			player.direction.SetQuarterAngle(.1f);

			// On a rotating collider, the parent sits at the collider's origin and the child at
			// the wheel. Update then drives the wheel to the child's world position, so the player
			// turns with the collider.
			bool result = player.groundScan.Scan ();
			if (result && player.groundScan.hasRotatingCollider) {
				SetPhysicForAnimation (true);
				trackCube.transform.SetParent (player.groundScan.groundCollider.transform);
				trackCube.transform.localPosition = Vector3.zero;
				trackCube_Robot.transform.position = player.motionWheel.position;
			}
		}

		protected virtual void PlayStateAnim()
		{
			player.animationManager.SetBool (AnimationType.Robot_Idle_Standing, true);
			player.animationManager.SetAnimatorSpeed (1f);
		}

		protected virtual void StopStateAnim()
		{
			player.animationManager.SetBool (AnimationType.Robot_Idle_Standing, false);
			player.animationManager.SetAnimatorSpeed (1f);
		}
			
		protected override void OnExit()
		{
			base.OnExit();
			SetPhysicForAnimation (false);
			physic.RemoveTrack ();
			physic.ResetFriction();
			StopStateAnim();
			player.SetGrounderFBBIK(0);
			physic.FixRotation(false);
			player.grounderFBBIK.pauseUpdates = false;
		}

		internal override void Update()
		{
			base.Update ();
			if (player.groundScan.onGround && player.groundScan.hasRotatingCollider) {
				physic.MoveWheelOverride (trackCube_Robot.transform.position);
			}
		}
		internal override void FixedUpdate()
		{
			// check if on ground , if not enter that state, animations can fail so its imperitive we verify we're on ground supporting ourselves
			bool stillOnGround = player.groundScan.Scan();
			// The ground check runs before every other transition, so none of them can start while
			// the player is unsupported.
			if (!stillOnGround) {
				fsm.ChangeState(AIStateType_Player.Falling);
				return;
			}

			bool vertical = physic.InputMoveX(1);

			// if we input while facing changed orientation while idle ... this is what prevents spinning
			player.direction.CheckForFlipInputAxis();

			/// remove forces that would otherwise drift us into the machine,
			StopMotionOnMovable();

			// Order sets priority: jump, then walk, then lever, then push/pull, then slope.
			if (input.HasJumpBeenPressed()) {
				Jump(true);
				fsm.ChangeState(AIStateType_Player.Jump);
				return;
			}
			if (vertical) {
				fsm.ChangeState(AIStateType_Player.Grounded_Walk);
				return;
			}
			if (input.HasPullBeenPressed() && player.leverScan.Scan(physic.GetPlayerPosition())) {
				fsm.ChangeState (AIStateType_Player.PullPushLever);
				return;
			}
			// TryToConnect runs only after a movable object has been found.
			if (input.IsPullHeld() && ScanForPullObject() && player.movableObjectJoint.TryToConnect()) {
				fsm.ChangeState(AIStateType_Player.PushPull);
				return;
			}
			if (player.groundScan.IsOnASlope()) {
				fsm.ChangeState (AIStateType_Player.Slope);
				return;
			}
			KeepOnGround ();
			CheckForDancing ();
		}

		protected virtual void CheckForDancing()
		{
			if (input.HasDanceBeenPressed()) {
				fsm.ChangeState (AIStateType_Player.Dance);
			}
		}
	}
}
