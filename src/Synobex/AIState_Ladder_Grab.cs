/*
 * Moves the player from where the grab started onto the ladder over a short tracked animation,
 * then hands over to Ladder_Idle. OnEnter finds a target point along the ladder axis and clamps it
 * to the ladder ends. It also makes the body kinematic and tracks the ladder transform.
 * FixedUpdate advances the tracked position and rotation each step and allows a jump once the
 * chest is near the anchor. Completion passes through two flags across FixedUpdate and LateUpdate,
 * and OnExit keeps the ladder physics only when Ladder_Idle is next.
 */
using UnityEngine;

namespace Synobex
{
	internal class AIState_Ladder_Grab : AIState_Ladder
	{
		/// <summary>
		/// Grab length in seconds. It is also passed to SetBackAngle on upright ladders.
		/// </summary>
		private const float baseDuration = 0.220f;
        private float duration = baseDuration;
        /// <summary>
        /// Becomes 0.5 while up or down is held, cutting the time given to GetPercent from 0.22 to
        /// 0.11. It is reset to 1 on each entry.
        /// </summary>
        private float durationModifier = 1;

		private Vector2 playerStartPos;

		private Vector2 targetPosition;
		private float targetAngle;

        private bool hasGrabbed;
        /// <summary>
        /// Wheel velocity read on entry, before the body turns kinematic, and later handed to the
        /// rope swing as the grab's momentum.
        /// </summary>
        private Vector2 velocityTemp;



        /// <summary>
        /// These two flags form the hand-off. waitForLoop is set when the animation finishes,
        /// LateUpdate turns it into flagForChangeState, and the next FixedUpdate acts on that.
        /// </summary>
        private bool flagForChangeState;
        private bool waitForLoop;



		internal AIState_Ladder_Grab(EntityPlayer player) : base(player, AIStateType_Player.Ladder_Grab)
		{
		}


		protected override void OnEnter()
        {
            base.OnEnter();

			// Read before SetKinematic below, while the body still carries its incoming motion.
			velocityTemp = player.physic.GetRigidBody_Wheel().velocity;

			playerStartPos = player.physic.GetChestPosition();

			targetAngle = ladder.transform.eulerAngles.z;
			var ladderCenter = ladder.GetLadderCenter();

			var offsetVertical = playerStartPos.y - ladderCenter.y;
			// Slides along the ladder's own up axis by the vertical offset from its center. On an
			// upright ladder with center y 5 and chest y 7, the target lies 2 above the center. On
			// a tilted ladder it follows the slope.
			this.targetPosition = ladderCenter + ladder.transform.up * offsetVertical;

			Debug.DrawLine(playerStartPos, ladderCenter, Color.red, 5);

			// Only the end on the player's side is checked: a target above the top snaps to the
			// highest position, and one below the bottom snaps to the lowest.
			if (playerStartPos.y > ladderCenter.y)
			{
				var highestPosition = ladder.GetHighestPosition();
				if (this.targetPosition.y > highestPosition.y)
					this.targetPosition = highestPosition;
			}
			else
			{
				var lowestPosition = ladder.GetLowestPosition();
				if (this.targetPosition.y < lowestPosition.y)
					this.targetPosition = lowestPosition;
			}

            bool isJumpRight = false;
            if (this.ladder.isSideWay)
            {
                // On sideways ladders the player hangs beside the ladder, and the sign of this
                // offset decides which side counts as the jump side.
                var offset = this.ladder.GetPlayerPosOffsetSide(playerStartPos, targetPosition);
                isJumpRight = offset.x > 0;
                targetPosition += offset;
            }



            SetPhysicForAnimation(true);
			physic.SetKinematic(true);


			Debug.DrawLine(playerStartPos, targetPosition, Color.red, 2f);
			Debug.DrawLine(ladderCenter, targetPosition, Color.red, 1f);


            bool isFacingRight = player.direction.IsFacingRight;

            if (this.ladder.isSideWay)
            {

                //if jumping right but facing left
                if (isJumpRight)
                {
                    if (isFacingRight)
                        player.direction.SetFacingRight(false);
                }
                else
                {

                    if (!isFacingRight)
                        player.direction.SetFacingRight(true);


                }

                
                isFacingRight = player.direction.IsFacingRight;


                if (isFacingRight)
                    player.animationManager.SetBool(AnimationType.Rope_Grab_Left, true);
				else
					player.animationManager.SetBool(AnimationType.Rope_Grab_Right, true);




                player.direction.SetFlatAngle();
            }
            else
            {
                player.animationManager.SetBool(AnimationType.Ladder_Grab, true);
                player.direction.SetBackAngle(duration);
            }

				



            // Ties the player to the ladder transform. The animation from the current position to
            // targetPosition and targetAngle is then stepped in FixedUpdate.
            physic.Track(ladder.transform, true, false, false);

			physic.SetTrackedAnimationFromCurrentPosition(targetPosition, targetAngle);

            // The state instance is reused, so the flags and modifier left from an earlier grab
            // are cleared here.
            waitForLoop = false;
            flagForChangeState = false;

            durationModifier = 1;

			AudioBridge.PlayFx(ladder.soundGrab);

            player.animationManager.SetAnimatorSpeed(1);

			player.animationManager.SetAnimatorSpeed(1f);

            // Lets the rope take the grab momentum once per entry.
            hasGrabbed = false;
		
        }



		/// <summary>
		/// Tests whether a 10-unit line through the start point along the player's velocity crosses
		/// the ladder segment, which is extended 5 units past each handle.
		/// </summary>
		private bool DoTrajectoryIntersect() 
		{
			var ladderBottomPos = ladder.bottomHandle.position + ladder.transform.up * -5;
			var ladderTopPos = ladder.topHandle.position + ladder.transform.up * 5;

			Debug.DrawLine(ladderBottomPos, ladderTopPos, Color.yellow, 5);
		
			

			var begin = playerStartPos + player.GetVelocity().normalized * -5;
			var end = playerStartPos + player.GetVelocity().normalized * 5;

			Debug.DrawLine(begin, end, Color.cyan, 5);

			Vector2 cross = new Vector2();

			var result = Vector2Utilities.LineIntersectionPoint(begin, end, ladderBottomPos, ladderTopPos, ref cross);

			return result;
	
		}


        protected override void OnExit()
        {
            base.OnExit();

			player.animationManager.SetBool(AnimationType.Ladder_Grab, false);
			player.animationManager.SetBool(AnimationType.Rope_Grab_Left, false);
			player.animationManager.SetBool(AnimationType.Rope_Grab_Right, false);


            // Ladder_Idle keeps the tracked setup, so the physics is only restored when leaving to
            // any other state.
            if (NewState != AIStateType_Player.Ladder_Idle)
				ExitLadder();

			player.animationManager.SetAnimatorSpeed(1f);
		}



        internal override void FixedUpdate()
        {
            base.FixedUpdate();



			float distance = Vector3.Distance(physic.trackChestAnchor.position, player.physic.GetChestPosition());

            // Jump and rope momentum wait until the chest is within 0.5 of the track anchor.
            if(distance < 0.5f)
            {
                // Jump input is ignored for the first 0.15 seconds in the state.
                bool timeAuthorized = Time.time - TimeEnteredState > 0.15f;
                if (timeAuthorized && CheckForJump(false))
                    return;


				if(input.isUp || input.isDown)
                    durationModifier = 0.5f;


                if (!hasGrabbed)
                {
                    if (this.ladder.hasRopeSwing)
						this.ladder.ropeSwing.EntityGrab(velocityTemp);

					hasGrabbed = true;

				}

            }

            // Checked before the animation step, so the change to Ladder_Idle, passing the ladder
            // along, happens on the first FixedUpdate after the LateUpdate that saw completion.
            if(flagForChangeState)
            { 
                fsm.ChangeState(AIStateType_Player.Ladder_Idle, this.ladder);
                return;
            }

            if (waitForLoop)
                return;



            float currentPercent = GetPercent(duration * durationModifier);
            bool positionComplete = physic.UpdateTrackedAnimationPosition(currentPercent);
            bool rotationComplete = physic.UpdateTrackedAnimationRotation(currentPercent);

            // Position and rotation must both finish. The state change is only flagged here and
            // left for LateUpdate to pass on.
            if(positionComplete && rotationComplete)
            { 
                waitForLoop = true;
            }
        }


		internal override void LateUpdate()
		{
			base.LateUpdate();

            if(waitForLoop)
            { 
                waitForLoop = false;
                flagForChangeState = true;
            }
		}
    }
}
