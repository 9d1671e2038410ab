/*
 * Carries the player over a low step or ledge in two tracked legs: first the chest moves to a
 * point just above the ledge corner, then to a standing position on the ground beyond it. Each
 * leg's duration equals its length, halved when the corner is at least 0.5 above ground, which
 * also picks the ledge-climb animation over a step-over. The ledge object's position at entry is
 * recorded so its movement can be drawn each frame. Left or right input lets the player walk off
 * early once near the top.
 */
using UnityEngine;

namespace Synobex
{
    internal class AIState_StepOver : AIState_Player
    {
		UnityEngine.Vector2 playerStartPos;
		UnityEngine.Vector2 targetUP;
		UnityEngine.Vector2 targetTOP;

		Transform ledgeObject;
		Vector3 ledgeStartingPos;
		
		bool reachedTop;
        float speedUp;
        float speedTop;

		internal AIState_StepOver(EntityPlayer player)
			: base (player, AIStateType_Player.StepOver)
		{
		}

		protected override void OnEnter()
		{
            base.OnEnter();

			SetPhysicForAnimation(true);
			
			reachedTop = false;

			ledgeObject = player.stepScan.stepObject.transform;
			// The starting position is kept so Update can draw how far the ledge object has moved
			// since entry.
			ledgeStartingPos = ledgeObject.transform.position;


			playerStartPos = physic.GetChestPosition();
			
			int signMod = player.direction.FacingModifier;

			// The first target is the ledge point offset by 0.155 times FacingModifier on x and
			// raised 0.6.
			targetUP = new UnityEngine.Vector2(player.stepScan.ledgePoint.x - 0.155f * signMod, player.stepScan.ledgePoint.y + 0.6f);

			// Set up for step over, use player's width to find the distance covered by player
			UnityEngine.Vector2 chestOffset = new UnityEngine.Vector2(player.stepScan.ledgePoint.x + 0.155f * signMod, player.stepScan.ledgePoint.y + 0.552f);
			// The ground is probed from 0.155 past the ledge point at chest height 0.552, and the
			// top target is set 0.4 above the refined hit.
			Vector3 groundAfterStepping = physic.GetHighestGroundFrom(chestOffset);

			groundAfterStepping = physic.RefineHighestGround(groundAfterStepping);

			targetTOP = new UnityEngine.Vector2(groundAfterStepping.x, groundAfterStepping.y + 0.4f);


			UnityEngine.Debug.DrawLine(playerStartPos, groundAfterStepping, Color.yellow, 1 );

			float distUp = UnityEngine.Vector2.Distance(playerStartPos, targetUP);
			float distTop = UnityEngine.Vector2.Distance(targetUP, targetTOP);

			// Leg lengths become durations; e.g. legs of 0.6 and 0.4 give 0.6 and 0.4 for a corner
			// under 0.5 high, or 0.3 and 0.2 otherwise.
			float divider;
			if (player.stepScan.cornerDistanceFromGround < 0.5f)
			{
				divider = 1;
			
				if (player.direction.IsFacingRight)
				{
					player.animationManager.SetBool(AnimationType.Step_Over_Right, true);
				}
				else
				{
					player.animationManager.SetBool(AnimationType.Step_Over_Left, true);
				}
			}
			else
			{
				divider = 2;
                player.animationManager.SetBool(AnimationType.Ledge_Climb, true);
            }


			speedUp = distUp / divider;
			speedTop = distTop / divider;



			physic.Track(player.ledgeJoint.anchorTransform, true, false, false);

			physic.SetTrackedAnimationFromCurrentPosition(targetUP, 0);
			// The second target is parked in trackAnimationTmp until the first leg ends.
			physic.trackAnimationTmp.position = targetTOP;
		}


		protected override void OnExit()
		{
			base.OnExit();

			physic.RemoveTrack();
			SetPhysicForAnimation(false);

			player.animationManager.SetBool(AnimationType.Step_Over_Right, false);
			player.animationManager.SetBool(AnimationType.Step_Over_Left, false);
			player.animationManager.SetBool(AnimationType.Ledge_Climb, false);
		}



		internal override void Update()
		{
			// The movement since entry is only drawn and is not applied to the targets.
			Vector2 offset = ledgeObject.position - ledgeStartingPos;
			UnityEngine.Debug.DrawLine(ledgeObject.position, (Vector2)ledgeObject.position + offset, Color.yellow);
			 
			// First we step over
			if (!reachedTop)
			{
				float percentDone = GetPercent(speedUp);


				// Correct body position & rotation in Ledge Climb animation
				bool positionDone = physic.UpdateTrackedAnimationPosition(percentDone);
				bool rotationDone = physic.UpdateTrackedAnimationRotation(percentDone);
				
				if (positionDone && rotationDone)
				{
					timeStartAnim = Time.time;
					reachedTop = true;


					// The second leg runs from the current pose toward the parked top target with
					// angle 0.
					physic.SetTrackedAnimationFromCurrentPosition(physic.trackAnimationTmp.position, 0);
				}
			}
			// Second we step onto ground 
			else
			{
				float percentDone = GetPercent(speedTop);
				
				bool positionDone = physic.UpdateTrackedAnimationPosition(percentDone);
				bool rotationDone = physic.UpdateTrackedAnimationRotationGlobal(percentDone);

				float dis = Vector2.Distance(physic.GetChestPosition(), targetTOP);


				InputDirection input = player.GetInputDirection();

				// Within 0.1 of the top, left or right input ends the step early into Walk;
				// otherwise the state waits for both tracks to finish and then picks Walk or Idle.
				if (dis < 0.1f)
				{
					if (input == InputDirection.Left || input == InputDirection.Right)
					{
						fsm.ChangeState(AIStateType_Player.Walk);
						return;
					}
				}

				
				if (positionDone && rotationDone)
				{
					if (input == InputDirection.Left || input == InputDirection.Right)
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

	}
}
