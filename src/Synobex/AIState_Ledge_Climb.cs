/*
 * Moves the player from a held ledge up onto its top. On entry the chest tilt picks the path: past
 * 40 degrees from upright, a single stand-up move goes straight to the ground above; otherwise a
 * two-leg climb goes first to a point above the ledge anchor, then to the top position. Update
 * advances the chosen path with GetPercent, and the climb can switch to the stand-up path when its
 * first leg ends tilted. Jump input can cancel the climb after 0.3 s. Exit restores the physics
 * and carries the tracked velocity over unless leaving into a jump.
 */
using UnityEngine;

namespace Synobex
{
    internal class AIState_Ledge_Climb : AIState_Player
    {
		/// <summary>
		/// Chest positions for the start, the point above the ledge anchor and the standing
		/// position on top; targetTOP is set by either init path.
		/// </summary>
		UnityEngine.Vector2 playerStartPos;
		UnityEngine.Vector2 targetUP;
		UnityEngine.Vector2 targetTOP;
		
		/// <summary>
		/// reachedTop marks the end of the first climb leg; standsUp picks which Update path runs
		/// and can turn true mid-climb.
		/// </summary>
		bool reachedTop;
		bool standsUp;
		

		internal AIState_Ledge_Climb(EntityPlayer player)
			: base (player, AIStateType_Player.Ledge_Climb)
		{
		}

		protected override void OnEnter()
		{
            base.OnEnter();

			// Ledge_Idle keeps its track when it exits into Ledge_Climb, so tracking only has to
			// start here when arriving from other states.
			if (PreviousState != AIStateType_Player.Ledge_Idle)
			{
				physic.Track(player.ledgeJoint.anchorTransform, true, false, false);
			}

			player.direction.SetGrabAngle();

			SetPhysicForAnimation(true);
			
			reachedTop = false;
			float angle = player.chest.eulerAngles.z;
			// eulerAngles.z is in 0–360, so a chest at 90 takes the stand-up path and one at 10 or
			// 350 takes the climb.
			if (IsStandUpAngle(angle))
			{
				standsUp = true;
				InitStandsUp();
			}
			else
			{
				standsUp = false;
				InitClimbUp();
			}
		}



        /// <summary>
        /// True when the angle lies more than 40 degrees from 0 in either direction; e.g. 90 gives
        /// true, while 10 and 350 give false.
        /// </summary>
        bool IsStandUpAngle(float angle)
		{
			if (angle < 320 && angle > 40)
			{
				return true;
			}
			return false;
		}


		void InitStandsUp(bool startAnim = true)
		{
			UnityEngine.Vector2 startPos = physic.GetChestPosition();
			
			// Finds the highest ground below the chest and refines it; the target is 0.4 above
			// that hit, animated to from the current pose with angle 0.
			Vector3 to = physic.GetHighestGroundFrom(startPos); 
			to =  physic.RefineHighestGround(to); 

			targetTOP = new UnityEngine.Vector2(to.x, to.y + 0.4f);

			physic.SetTrackedAnimationFromCurrentPosition(targetTOP, 0);

			player.SetHandTarget_BlendReverse(0, 0.5f);

			// startAnim is false when ClimbUpUpdate switches paths mid-climb, so no step-over bool
			// is set then.
			if (startAnim)
			{
				if (player.GetDirection().IsFacingRight)
				{
					player.animationManager.SetBool(AnimationType.Step_Over_Left, true);
				}
				else
				{
					player.animationManager.SetBool(AnimationType.Step_Over_Right, true);
				}
			}
		}


		void InitClimbUp()
		{
			playerStartPos = physic.GetChestPosition();
			
			int signMod = player.direction.FacingModifier;

			// The first target is the anchor offset by 0.155 times FacingModifier on x and raised
			// 0.5523; e.g. anchor (2, 3) with a modifier of 1 gives (1.845, 3.5523).
			targetUP = new UnityEngine.Vector2(player.ledgeJoint.anchorTransform.position.x - 0.155f * signMod, player.ledgeJoint.anchorTransform.position.y + 0.5522995f);
			physic.SetTrackedAnimationFromCurrentPosition(targetUP, 0);


			// Set up for step over
			targetTOP = GetLedgeTopChestPosition();

			// The top target is parked in trackAnimationTmp so ClimbUpUpdate can start the second
			// leg toward it when the first leg ends.
			physic.trackAnimationTmp.position = targetTOP;

			UnityEngine.Debug.DrawLine(playerStartPos, targetUP, Color.yellow, 1);
			UnityEngine.Debug.DrawLine(targetUP, targetTOP, Color.yellow, 1);

			// From Ledge_Idle the climb animation plays and the hands blend up with it; from any
			// other state a jump sound and a step-over animation play instead.
			if (PreviousState == AIStateType_Player.Ledge_Idle)
			{
                //Use the standup animation to pop the hands up too
				player.SetHandTarget_BlendReverse(0.5f, 1);
				player.animationManager.SetBool(AnimationType.Ledge_Climb, true);
			}
			else
			{
				// Metal surfaces play the metal jump sound; every other surface type plays the
				// dirt one.
				if (SoundScan.soundType == InteractionSoundType.Metal)
					AudioBridge.PlayFx(AudioRobot.Step_09_05_Robot_S_Jump_Metal_Var_A);
				else
					AudioBridge.PlayFx(AudioRobot.Step_09_04_Robot_S_Jump_Dirt_Var_A);



				if (player.GetDirection().IsFacingRight)
				{
					player.animationManager.SetBool(AnimationType.Step_Over_Left, true);
				}
				else
				{
					player.animationManager.SetBool(AnimationType.Step_Over_Right, true);
				}
			}
		}





        protected override void OnExit()
		{
            base.OnExit();

			SetPhysicForAnimation(false);

			player.SetHandTarget_Direct(0);
			player.StopHandTargetAnimation();

			// All three animation bools are cleared, since either init path may have set any of
			// them.
			player.animationManager.SetBool(AnimationType.Ledge_Climb, false);
			player.animationManager.SetBool(AnimationType.Step_Over_Left, false);
	        player.animationManager.SetBool(AnimationType.Step_Over_Right, false);

			physic.IgnoreCollision(player.ledgeFrontScan.cachedCollider, false);

			physic.RemoveTrack();

			if (NewState != AIStateType_Player.Jump_Start)
			{
				// Don't copy the velocity from the CachedRigidbody, since the CachedrigidBody has no mass on the Y
				// We get the velocity from the original Velocity Tracker.
				physic.GetRigidBody_Wheel().velocity = player.velocityTracker.GetVelocity();
			}
			else
			{
				// Leaving into Jump_Start zeroes the wheel velocity instead of taking it from the
				// velocity tracker.
				UnityEngine.Vector2 velZero = UnityEngine.Vector2.zero;
				physic.SetVelocityWheel(velZero);
			}
		}



		internal override void FixedUpdate()
		{
			base.FixedUpdate();

			// Jump input is ignored for the first 0.3 s of the climb; after that it cancels the
			// climb into Jump_Start.
			if (Time.time - TimeEnteredState > 0.3f)
			{
				if (input.HasJumpBeenPressed())
				{
					// Physics is restored before Jump is applied, ahead of the same call that
					// OnExit makes.
					SetPhysicForAnimation(false);

					Jump(false, 1);
					fsm.ChangeState(AIStateType_Player.Jump_Start);

					return;
				}
			}
		}

		internal override void Update()
		{
			if (standsUp)
			{
				StandUpUpdate();
			}
			else
			{
				ClimbUpUpdate();
			}
		}


		private void StandUpUpdate()
		{
			// The stand-up move lasts 0.25; once position and global rotation both report done,
			// left or right input picks Walk and anything else picks Idle.
			float animationLength = 0.25f;
			float percentDone = GetPercent(animationLength);

			bool positionDone = physic.UpdateTrackedAnimationPosition(percentDone);
			bool rotationDone = physic.UpdateTrackedAnimationRotationGlobal(percentDone);

			if (positionDone && rotationDone)
			{
				InputDirection inputDir = player.GetInputDirection();
                if (inputDir == InputDirection.Right || inputDir == InputDirection.Left)
				{
					fsm.ChangeState(AIStateType_Player.Walk);
				}
				else
				{
					fsm.ChangeState(AIStateType_Player.Idle);
				}
				
				return;
			}
		}

		private void ClimbUpUpdate()
		{
			// First leg: 0.3 toward targetUP, using local rotation.
			if (!reachedTop)
			{
				float animationLength = 0.3f;
				float percentDone = GetPercent(animationLength);
				
				bool positionDone = physic.UpdateTrackedAnimationPosition(percentDone);
				bool rotationDone = physic.UpdateTrackedAnimationRotation(percentDone);
				
				if (positionDone && rotationDone)
				{
					timeStartAnim = Time.time;
					reachedTop = true;

					float trackAngle = physic.GetTrackAnimAngle();
						
					if (PreviousState == AIStateType_Player.Ledge_Idle)
					{
						player.SetHandTarget_BlendReverse(0, 0.5f);
					}

					// A body still tilted past 40 degrees after the first leg switches to the
					// stand-up path, recomputing the top from the chest without starting
					// animations; otherwise the second leg heads to the parked top position.
					if (IsStandUpAngle(trackAngle))
					{
						standsUp = true;
						InitStandsUp(false);
					}
					else
					{
						physic.SetTrackedAnimationFromCurrentPosition(physic.trackAnimationTmp.position, 0);
					}
				}
			}
			else
			{
				// Second leg: 0.3 toward the top, using global rotation, then Walk or Idle as in
				// StandUpUpdate.
				float animationLength = 0.3f;
				float percentDone = GetPercent(animationLength);
				
				bool positionDone = physic.UpdateTrackedAnimationPosition(percentDone);
				bool rotationDone = physic.UpdateTrackedAnimationRotationGlobal(percentDone);
				
				if (positionDone && rotationDone)
				{
					InputDirection inputDir = player.GetInputDirection();
                    if (inputDir == InputDirection.Right || inputDir == InputDirection.Left)
					{
						fsm.ChangeState(AIStateType_Player.Walk);
					}
					else
					{
						fsm.ChangeState(AIStateType_Player.Idle);
					}
				}
			}
		}

        internal override void LateUpdate()
        {
            base.LateUpdate();

			// Runs after animation each frame so the hands stay on the ledge anchor.
			SetHandToTarget(player.ledgeJoint.anchorTransform.position);
		}
    }

}
