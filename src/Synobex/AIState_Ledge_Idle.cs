/*
 * Holds the player hanging still on a ledge with gravity off and picks the way out from input on
 * each physics step: climb up when the space above is free, jump away from the wall, or drop. A
 * landing sound chosen by surface plays on entry. Exit restores gravity, mass, friction and the
 * non-kinematic state and disconnects the ledge joint. Unless the next state is Ledge_Climb, it
 * also releases the hand target, ignored collision and track that Ledge_Grab left in place.
 */
using UnityEngine;

namespace Synobex
{
    internal class AIState_Ledge_Idle : AIState_Player
    {
		internal AIState_Ledge_Idle(EntityPlayer player)
			: base (player, AIStateType_Player.Ledge_Idle)
		{
		}
		
		
		protected override void OnEnter() 
		{
			base.OnEnter();

			player.animationManager.SetBool(AnimationType.Ledge_Idle, true);

			physic.StopAllMotion();
			physic.DisableGravity(true);

			// Metal and organic surfaces each play one sound; any other surface plays two dirt
			// landing sounds.
			if (SoundScan.soundType == InteractionSoundType.Metal)
				AudioBridge.PlayFx(AudioRobot.Step_03_14_Robot_S_Land_Metal_Var_A);
			else if(SoundScan.soundType == InteractionSoundType.Organic)
				AudioBridge.PlayFx(AudioRobot.Step_12_04_Robot_M_Move_Earth_01_S);
			else
			{
				AudioBridge.PlayFx(AudioRobot.Step_03_04_Robot_S_Land_Dirt_Var_A);
				AudioBridge.PlayFx(AudioRobot.Step_03_03_Robot_S_Land_Dirt_Var_A);
			}
		}


        protected override void OnExit()
		{
			base.OnExit();

			physic.DisableGravity(false);
			physic.ResetMass();
			physic.ResetFriction();

			physic.SetChestFixedAngle(true);
			physic.SetKinematic(false);


			player.direction.SetQuarterAngle(0.1f);
			player.ledgeJoint.Disconnect();
			player.animationManager.SetBool(AnimationType.Ledge_Idle, false);


			if (NewState != AIStateType_Player.Ledge_Climb)
			{
				player.SetHandTarget_Blend(0);
				player.StopHandTargetAnimation();
				physic.IgnoreCollision(player.ledgeFrontScan.cachedCollider, false);
				physic.RemoveTrack();
			}
		}

		internal override void Update()
		{
			base.Update();
		}

        internal override void LateUpdate()
        {
            base.LateUpdate();

			SetHandToTarget(player.ledgeJoint.anchorTransform.position);
		}

		internal override void FixedUpdate()
		{
			EntityPlayer p = player;

			// CHECK IF PLAYER FALLS UPSIDE DOWN
			if (p.playerScanOverlap.Scan())
			{
                fsm.ChangeState(AIStateType_Player.Jump_Land);
                return;
			}

			// A body rotated more than 45 degrees from upright either way (Z between 45 and 315)
			// abandons the hold with a jump out.
			Transform chestTransform = player.transform;
            float chestRotZ = chestTransform.eulerAngles.z;

			if (chestRotZ > 45f && chestRotZ < 315f)
            {
                JumpOut();
                return;
            }


			// On a jump press, down lets go first; otherwise a push away from the wall jumps out,
			// free space above climbs, and anything else still jumps out.
			if (input.HasJumpBeenPressed())
			{
				if (input.isDown)
				{
					LetGo();
				}
				else if (ProcessJumpOut())
				{
					// nothing 
				}
				else if (CanClimbUp())
				{
					ClimbUp();
				}
				else
				{
					JumpOut();
				}

				return;
			}


			// Without a jump press, up climbs only if there is room, down drops, and left or right
			// input causes no action.
			if (input.isUp)
			{
                // If can climb up, do so!
                if (CanClimbUp())
				{
					ClimbUp();
					return;
				}
			}
			else
			{
				if (input.isDown)
				{
					LetGo();
					return;
				}
				// Looking to left - face right & jump left is best
				else if (input.isLeft)
				{
					if (player.direction.IsFacingRight)
					{
						return;
					}
				}
				// Looking to right - face left and jump right is best
				else if (input.isRight)
				{
					if (!player.direction.IsFacingRight)
					{
						return;
					}
				}
			}
		}


		/// <summary>
		/// Jumps out only when the held direction is opposite to the facing direction, i.e. pushing
		/// away from the wall, and returns true when it did.
		/// </summary>
		bool ProcessJumpOut()
		{
			if (input.isLeft)
			{
				// Wants to jump LEFT
				if (player.direction.IsFacingRight)
				{
					// is facing right. Jump Right
					JumpOut();
                    return true;
				}
			}
			else if (input.isRight)
			{
				// Wants to jump RIGHT
				if (!player.direction.IsFacingRight)
				{
					// is facing left jump left
					JumpOut();
                    return true;
				}
			}
            return false;
		}


		/// <summary>
		/// Turns to the other facing over 0.1, applies forward and upward force of 10 each, then
		/// enters Jump_Start.
		/// </summary>
		void JumpOut()
		{
			if (player.direction.IsFacingRight)
			{
				player.direction.SetFacingRight(false, 0.1f);
			}
			else
			{
				player.direction.SetFacingRight(true, 0.1f);
			}

			float jumpForce = 10f;
			float jumpForceForward = 10f;

			physic.Jump(jumpForceForward, jumpForce);

			fsm.ChangeState(AIStateType_Player.Jump_Start);
		}


		void ClimbUp()
		{
			fsm.ChangeState(AIStateType_Player.Ledge_Climb);
		}


		/// <summary>
		/// Climbing is allowed only when the overlap scan finds nothing at the chest position the
		/// player would take on top of the ledge.
		/// </summary>
		bool CanClimbUp()
		{
			UnityEngine.Vector2 topChest = GetLedgeTopChestPosition();
			bool overlap = player.playerScanOverlap.Scan(topChest);

			return !overlap;
		}


		void LetGo()
		{
			fsm.ChangeState(AIStateType_Player.Jump_Land);
		}

    }
}
