/*
 * Plays the landing after a jump or a fall. PassedObj must be the fall distance as a boxed float.
 * Above 8 units the state switches straight to GameOver_Fall; above 3 it plays a hard landing, and
 * otherwise a soft one. Each lands with an impact sound chosen by surface type, which a lift
 * replaces with its own sound, and with a stumble variant when the player moves fast in the facing
 * direction. FixedUpdate lets jump, walk, lever and push/pull input end the landing early, spins
 * the wheel during a stumble, and returns to Idle after stateDuration.
 */
using UnityEngine;

namespace Synobex {
	class AIState_Land : AIState_Player
	{
		/// <summary>
		/// Also used by the falling state to turn any non-landing transition after a long fall into
		/// GameOver_Fall.
		/// </summary>
		internal const float gameOverFallThreshold = 8;
		internal const float hardFallThreshold = 3;

		//-------------------------------------------------------------
		// Internal
		//-------------------------------------------------------------
		internal AIState_Land(EntityPlayer player) : base(player, AIStateType_Player.Grounded_Landing) {
			_logShortStateWarning = false;
		}

		//-------------------------------------------------------------
		// Overriden setup functions
		//-------------------------------------------------------------

		float stateDuration = .6f;
		/// <summary>
		/// A stumble needs horizontal speed above 1 in the facing direction.
		/// </summary>
		readonly float doTheStumbleThreshold = 1;
		bool moveWheel;

		protected override void OnEnter()
		{
			base.OnEnter();
			// Reset on each entry because a stumble raises it to 0.8.
			stateDuration = .6f;
			player.direction.SetQuarterAngle (.1f);
			player.SetGrounderFBBIK(1);
			// hard landing from high fall
			bool hitMovable = false;
			// groundCollider is used without a null check, so a ground hit must already be
			// recorded before this state is entered.
			if(player.groundScan.groundCollider.CompareTag("Movable")) {
				var mo = player.groundScan.groundCollider.GetComponent<MovableObject>();
				if (mo && mo.movableType == MovableType.Lift) {
					AudioBridge.PlayFx (AudioRobot.Shunk_Small);
					hitMovable = true;
				}
			}
			float fall = (float)PassedObj; 
			if (fall > gameOverFallThreshold) {
				// The rest of OnEnter sits in the else branches, so no landing sound or animation
				// is started for a fatal fall.
				fsm.ChangeState (AIStateType_Player.GameOver_Fall);
			}
			else if (fall > hardFallThreshold) {
				if (!hitMovable) {
					if (SoundScan.soundType == InteractionSoundType.Metal) {
						AudioBridge.PlayFx (AudioRobot.Collide_Metal2);
					}
					else if (SoundScan.soundType == InteractionSoundType.Organic) {
						AudioBridge.PlayFx (AudioRobot.Collide_Organic);
					}
					else {
						AudioBridge.PlayFx (AudioRobot.Shunk_Large);
					}
				}
				if (DoTheStumble ()) {
					player.animationManager.SetBool (AnimationType.Hard_Land_Stumble, true);
					moveWheel = true;
					stateDuration = .8f;
				}
				else {
					player.animationManager.SetBool (AnimationType.Hard_Land, true);
					physic.FixRotation (true);
					moveWheel = false;
				}
			}
			else {
				if (!hitMovable) {
					if (SoundScan.soundType == InteractionSoundType.Metal) {
						AudioBridge.PlayFx (AudioRobot.Collide_Metal1);
					}
					else if (SoundScan.soundType == InteractionSoundType.Organic) {
						AudioBridge.PlayFx (AudioRobot.Collide_Organic_Heavy);
					}
					else {
						AudioBridge.PlayFx (AudioRobot.Collide_Core);
					}
				}
				CheckForSmallStumble ();
			}
		}

		void CheckForSmallStumble()
		{
			if (DoTheStumble()) {
				player.animationManager.SetBool (AnimationType.Soft_Land_Stumble, true);
				moveWheel = true;
				stateDuration = .8f;
			}
			else {
				ComeToAStop ();
			}
		}
			
		void ComeToAStop()
		{
			player.animationManager.SetBool (AnimationType.Soft_Land, true);
			physic.FixRotation (true);
			moveWheel = false;
		}

		bool DoTheStumble()
		{
			// Gives true only when the velocity points the way the player faces and exceeds 1. For
			// example, facing left: -1.5 gives true, -0.5 gives false and 0.3 gives false.
			bool right = player.direction.IsFacingRight;
			float velX = physic.Velocity.x;
			if (right) {
				if (velX < 0) {
					return false;
				}
				if (velX > doTheStumbleThreshold) {
					return true;
				}
			}
			else {
				if (velX > 0) {
					return false;
				}
				if (velX < -doTheStumbleThreshold) {
					return true;
				}
			}
			return false;
		}

		protected override void OnExit()
		{
			base.OnExit();
			player.animationManager.SetBool (AnimationType.Hard_Land_Stumble, false);
			player.animationManager.SetBool (AnimationType.Hard_Land, false);
			player.animationManager.SetBool (AnimationType.Soft_Land_Stumble, false);
			player.animationManager.SetBool (AnimationType.Soft_Land, false);
			player.SetGrounderFBBIK(1);
			physic.FixRotation(false);
		}

		internal override void FixedUpdate()
		{
			// InputMoveX returns true when there is movement input, which cancels the landing into
			// a walk.
			bool result = physic.InputMoveX(1);
			float delta = Time.time - TimeEnteredState;
			// if we input while facing changed orientation while idle ... this is what prevents spinning
			player.direction.CheckForFlipInputAxis();

			if (input.HasJumpBeenPressed()) {
				Jump(true);
				fsm.ChangeState(AIStateType_Player.Jump);
				return;
			}
			if (result) {
				fsm.ChangeState(AIStateType_Player.Grounded_Walk);
				return;
			}
			if (input.HasPullBeenPressed() && player.leverScan.Scan(physic.GetPlayerPosition())) {
				fsm.ChangeState (AIStateType_Player.PullPushLever);
				return;
			}
			if (input.IsPullHeld() && ScanForPullObject() && player.movableObjectJoint.TryToConnect()) {
				fsm.ChangeState(AIStateType_Player.PushPull);
				return;
			}

			if (moveWheel) {
				// reducer falls linearly from 1 to 0 over stateDuration. For example, with a 0.8 s
				// stumble at delta 0.4, the spin is 0.5 × 0.35 = 0.175, signed by the facing.
				float reducer = 1 - (delta / stateDuration);
				// start increaer at this percent of totalTime
				float increaser = .35f;
				float pushTheSpin = reducer * increaser;
				physic.SetWheelSpeed (pushTheSpin * player.direction.FacingModifier);
			}
			
			// Checked after the wheel update, so the last spin step still runs before returning to
			// Idle.
			if (delta > stateDuration) {
				fsm.ChangeState(AIStateType_Player.Idle);
				return;
			}

			if (input.HasDanceBeenPressed()) {
				fsm.ChangeState(AIStateType_Player.Dance);
				return;
			}
		}
	}
}
