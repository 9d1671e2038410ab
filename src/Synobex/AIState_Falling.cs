/*
 * Drives the player while airborne. On entry it records where the fall starts, which can be raised
 * or lowered by a float offset passed in, lowers friction and raises the fall animation. Each
 * physics step, CheckForStateChange applies air control and then tests, in order, for a late jump,
 * a jump off a ladder, an overlong freefall, a ledge grab or step-over, ground contact and being
 * stuck; the first match wins. FixedUpdate turns that result into a transition, using the
 * straight-line distance from the start point to choose between a landing, a fatal fall and the
 * requested state.
 */
using UnityEngine;

namespace Synobex {
	class AIState_Falling : AIState_Player
	{
		/// <summary>
		/// Distance in world units after which the fall counts as a fall-through game over. It is
		/// tested before any ledge or ground check, so a fall this long can no longer be caught.
		/// </summary>
		const float gameOverFreefallThreshold = 100;

		//-------------------------------------------------------------
		// Internal
		//-------------------------------------------------------------
		internal AIState_Falling(EntityPlayer player) : base(player, AIStateType_Player.Falling) {}

		//-------------------------------------------------------------
		// Overriden setup functions
		//-------------------------------------------------------------
		Vector3 startFallingPos;
		/// <summary>
		/// True when the previous state was LedgeHang. In that case a side ledge grab is only
		/// accepted after half a second in this state.
		/// </summary>
		bool fromGrab;

		protected override void OnEnter()
		{
			base.OnEnter();
			player.SetHandTarget_Direct(0);
			player.StopHandTargetAnimation();
			SetFromGrab(PreviousState);
			// A non-null PassedObj must be a boxed float, or the cast throws. It shifts the
			// recorded start height, so a body at y=5 with offset 2 records y=7 as the start of
			// the fall.
			if (PassedObj == null) {
				SetEnter(physic.GetPlayerRigidBodyPosition());
			}
			else {
				var offset = (float)PassedObj;
				Vector3 parentPosition = physic.GetPlayerRigidBodyPosition();
				parentPosition.y += offset;
				SetEnter(parentPosition);
			}

			// Coming from Jump, the jetpack is left as it is, because Jump's OnExit also skips its
			// reset when the next state is Falling; any other previous state resets it here.
			if (PreviousState == AIStateType_Player.Jump) {
			}
			else {
				player.jetPack.Reset();
			}
		}

		protected override void OnExit()
		{
			base.OnExit();
			// may not reset all but should reset most commonly
			physic.ResetFriction();
			player.animationManager.SetBool(AnimationType.Robot_Fall, false);
			player.jetPack.Reset();
		}

		private void SetFromGrab(AIStateType_Player state)
		{
			if (state == AIStateType_Player.LedgeHang) {
				fromGrab = true;
			}
			else {
				fromGrab = false;
			}
		}

		void SetEnter(Vector3 startPos)
		{
			physic.SetFriction(.1f);
			startFallingPos = startPos;

			player.animationManager.SetBool(AnimationType.Robot_Fall, true);
			// Cleared on every entry so the stuck timer from an earlier fall is not carried over.
			durationFallWithoutVelocity = 0;
		}

		// a small amount of time to prevent thinking a fall wound's still stuck.
		float durationFallWithoutVelocity = 0;

		internal override void FixedUpdate()
		{
			AIStateType_Player state = CheckForStateChange();
			// None means keep falling this step.
			if (state == AIStateType_Player.None) {
				return;
			}

			if (state == AIStateType_Player.GameOver_FallThrough) {
				fsm.ChangeState(AIStateType_Player.GameOver_FallThrough);
			}
			else if (state == AIStateType_Player.Grounded_Landing) {
				// The landing state casts PassedObj to float and uses this distance to choose a
				// soft, hard or fatal landing.
				fsm.ChangeState(state, GetTotalFall());
			}
			else {
				float fall = GetTotalFall();
				// Any other requested state (Jump, LedgeMove, StepOver or Slope) is first checked
				// against the landing state's 8-unit limit. For example, falling 9 units and then
				// catching a ledge still ends in GameOver_Fall.
				if (fall > AIState_Land.gameOverFallThreshold) {
					fsm.ChangeState(AIStateType_Player.GameOver_Fall);
				}
				else {
					fsm.ChangeState(state);
				}
			}
		}


		AIStateType_Player CheckForStateChange()
		{
			physic.InputMoveX(1);
			// When the player touches a movable, StopMotionOnMovable has already removed motion,
			// so air control is skipped for this step.
			if (!StopMotionOnMovable()) {
				if (!player.airCollisionScan.Scan()) {
					physic.UpdateAirControl();
				}
				else { 
					physic.RemoveWheelMotion();
				}
			}

			// late jump right after walking off a ledge
			if (PreviousState == AIStateType_Player.Grounded_Walk) {
				// Late jump window: a jump press within JumpThreshold seconds of walking off an
				// edge still counts as a jump from the ground.
				if (Time.time - TimeEnteredState < input.JumpThreshold()) {
					if (input.HasJumpBeenPressed()) {
						Jump(true);
						return AIStateType_Player.Jump;
					}
				}
			}
				

			// detach from ladder and jump
			if (PreviousState == AIStateType_Player.Ladder) {
				if (Time.time - TimeEnteredState < input.AnalogThreshold()) {
					// Accepts a jump consumed up to JumpThreshold plus 0.1 s ago, as long as a
					// horizontal direction is held.
					if (Time.time - input.TimeLastJumpConsumed() < input.JumpThreshold() + .1f) { // for extra leeway
						if (input.AxisX != 0) {
							AIState_Ladder system = (AIState_Ladder)player.fsm.GetState(AIStateType_Player.Ladder);
							system.JumpFromLadder();
							// Up falls again and down jumps, each changing the state itself.
							if (fsm.GetCurrentState() == this && PreviousState == AIStateType_Player.Ladder) {
								return AIStateType_Player.Jump;
							}
							// JumpFromLadder has already switched state in this case, so returning
							// None keeps FixedUpdate from making a second change.
							return AIStateType_Player.None;
						}
					}
				}
			}
				
			// This is straight-line distance, so horizontal travel since entry adds to it as well.
			float fall = GetTotalFall(); 
			if (fall > gameOverFreefallThreshold) {
				return AIStateType_Player.GameOver_FallThrough;
			}
			int scan = ShouldGrabLedge();
			if (scan == 1) {
				if (fromGrab) {
					if (Time.time - TimeEnteredState > .5f) {
						return AIStateType_Player.LedgeMove;
					}
				}
				else {
					return AIStateType_Player.LedgeMove;
				}
			} 
			else if (scan == 2) {
				if (IsLedgeWithinStepDistance() && PreviousState != AIStateType_Player.StepOver) {
					return AIStateType_Player.StepOver;
				}
			}
			bool isOnGround = player.groundScan.Scan();
			if (isOnGround) {
				if (player.groundScan.IsOnASlope()) {
					return AIStateType_Player.Slope;
				}
				return AIStateType_Player.Grounded_Landing;
			}

			// check if stuck
			if (Mathf.Abs(player.velocityTracker.GetVelocity().y) < .05f) {
				durationFallWithoutVelocity += Time.deltaTime;
				if (durationFallWithoutVelocity > .5f) {
					Logger.Warning("Auto-Unstuck!");
					Jump(false);
					return AIStateType_Player.Jump;
				}
			}
			else {
				durationFallWithoutVelocity = 0;
			}

			return AIStateType_Player.None;
		}

		internal float GetTotalFall()
		{
			// Euclidean distance from the recorded start point to the current rigidbody position,
			// in all axes.
			return Vector3.Distance(startFallingPos, physic.GetPlayerRigidBodyPosition());
		}
	}
}
