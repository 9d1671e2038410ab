/*
 * Runs a jump from takeoff until it lands, grabs a ledge or becomes a fall. OnEnter records the
 * starting height and time, lowers friction and picks the moving or in-place jump animation from
 * the input direction. Each FixedUpdate applies air control; after 0.1 s in the state it checks
 * ledge grabs and step-overs, and after 0.25 s ground contact. It tracks the apex of the jump and
 * hands over to Falling once 0.65 s have passed since the jump started. A landing passes
 * GetFallDistance to the landing state.
 */
using UnityEngine;

namespace Synobex
{
	class AIState_Jump : AIState_Player
	{
		const float detachedLeeway = .15f;
		/// <summary>
		/// Seconds from jump start after which the jump becomes a Falling state, unless another
		/// transition happens first.
		/// </summary>
		const float fallThreshold = .65f;
		//-------------------------------------------------------------
		// Internal
		//-------------------------------------------------------------
		internal AIState_Jump(EntityPlayer player) : base(player, AIStateType_Player.Jump) {}
		//-------------------------------------------------------------
		// Overriden setup functions
		//-------------------------------------------------------------

		float timeJumpStarted;

		/// <summary>
		/// startingY is the rigidbody height on entry. lastY follows the height while the body
		/// rises, and apex takes that value on the first step it stops rising.
		/// </summary>
		float startingY;
		float lastY;
		float apex;
		bool goingDown;

		internal bool HasReachedApex{ get; private set;}
		/// <summary>
		/// True when the previous state was Idle, Grounded_Walk, Grounded_Landing or Dance.
		/// </summary>
		internal bool FromGround{ get; private set;}

		/// <summary>
		/// changedSide latches to true once the facing differs from startedRight, the facing
		/// recorded on entry.
		/// </summary>
		bool changedSide;
		bool startedRight;
		int actionCode;

		protected override void OnEnter()
		{
			base.OnEnter();

			player.SetHandTarget_Direct (0);
			player.StopHandTargetAnimation();

			player.jetPack.Reset ();
			actionCode = 0;
			if (PassedObj != null) {
				if (PreviousState == AIStateType_Player.Glide_From_Ledge) {
					// don't stop animation, circle
				}
				else {
					// Apart from a glide off a ledge, a non-null PassedObj must be a boxed int
					// here.
					actionCode = (int)PassedObj;
					switch (actionCode) {
					case 0:
						break;
					case 1:
						break;
					case 2:
						break;
					}
				}
			}

			HasReachedApex = false;
			startingY = physic.GetPlayerRigidBodyPosition().y;
			lastY = startingY;
			apex = startingY;
			goingDown = false;

			timeJumpStarted = Time.time;

			FromGround = IsFromGround();

			physic.SetFriction(.1f);

			// anim circle
			InputDirection direction = player.GetInputDirection();
			if (direction == InputDirection.Right || direction == InputDirection.Left) {
				player.animationManager.SetBool (AnimationType.Jump, true);
			}
			else {
				player.animationManager.SetBool (AnimationType.Jump_InPlace, true);
			}

			changedSide = false;
			startedRight = player.direction.IsFacingRight;
		}

		protected override void OnExit()
		{
			base.OnExit();
			physic.ResetFriction();

			player.animationManager.SetBool (AnimationType.Jump, false);
			player.animationManager.SetBool (AnimationType.Jump_InPlace, false);

			// Going to Falling keeps the jetpack state; Falling's OnEnter also skips its reset
			// when it comes from Jump.
			if(NewState != AIStateType_Player.Falling) {
				player.jetPack.Reset ();
			}
		}

		internal override void FixedUpdate()
		{
			if (!changedSide) {
				if (player.direction.IsFacingRight != startedRight) {
					changedSide = true;
				}
			}

			CheckFeetInWater ();
			physic.InputMoveX(1);

			if (!StopMotionOnMovable()) {
				if (!player.airCollisionScan.Scan()) {
					physic.UpdateAirControl();
				}
				else { 
					physic.RemoveWheelMotion();
				}
			}

			// wait a little bit until checking things that should result in state change
			if (Time.time - TimeEnteredState > .1f) {
				int scan = ShouldGrabLedge ();
				if (scan == 1) {
					if (CanRegrabledge ()) {
						fsm.ChangeState (AIStateType_Player.LedgeMove);
						return;
					}
				}
				else if (scan == 2) {
					bool result;
					// After the apex, a step-over accepts a ledge up to 0.4 above the feet; while
					// still rising, only up to 0.2.
					if (HasReachedApex) {
						result = IsLedgeWithinStepDistance (false);
					}
					else {
						result = IsLedgeWithinStepDistance ();
					}
					if (result) {
						if (CanRegrabledge ()) {
							fsm.ChangeState (AIStateType_Player.StepOver);
							return;
						}
					} 
				}

				if (Time.time - timeJumpStarted > .25f) {
					bool isOnGround = player.groundScan.Scan ();
					if (isOnGround) {
						if (player.groundScan.IsOnASlope ()) {
							fsm.ChangeState (AIStateType_Player.Slope);
							return;
						} else {
							fsm.ChangeState (AIStateType_Player.Grounded_Landing, GetFallDistance());
							return;
						}
					}
				}
			}
				
			// The apex is the last height before a step that is not higher. For example, heights
			// 1.0, 1.3, 1.4, 1.4 give an apex of 1.4 and set HasReachedApex.
			float yPos = physic.GetPlayerRigidBodyPosition ().y;
			if (!goingDown) {
				if (yPos <= lastY) {
					apex = lastY;
					goingDown = true;
					HasReachedApex = true;
				} else {
					lastY = yPos;
				}
			}

			// fall defaault case
			if (Time.time  - TimeEnteredState > .1f) {
				// timeJumpStarted is set on entry, so this is the same clock as TimeEnteredState.
				if (Time.time - timeJumpStarted > fallThreshold) {
					fsm.ChangeState (AIStateType_Player.Falling);
					return;
				}
			}


		}

		/// <summary>
		/// Right after leaving a ledge-related state (StepOver, LedgeHang or LedgeMove), a regrab
		/// is allowed only between 0.5 s and 1 s into the jump and only while moving down. In every
		/// other case it is allowed.
		/// </summary>
		private bool CanRegrabledge()
		{
			if (Time.time - TimeEnteredState < 1) {
				if (PreviousState == AIStateType_Player.StepOver ||
					PreviousState == AIStateType_Player.LedgeHang ||
					PreviousState == AIStateType_Player.LedgeMove) {
					if (Time.time - TimeEnteredState > .5f) {
						if (player.physic.Velocity.y < 0) {
							return true;
						}
					}
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Measures down from the apex once it is known, and otherwise from the start height. For
		/// example, start 2, apex 4, now 1 gives 3.
		/// </summary>
		internal float GetFallDistance()
		{
			if (HasReachedApex) {
				return apex - physic.GetPlayerRigidBodyPosition ().y;
			}
			return startingY - physic.GetPlayerRigidBodyPosition ().y;
		}
	}
}
