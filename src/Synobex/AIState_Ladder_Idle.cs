/*
 * Holds the player on the ladder after a grab. On entry motion stops, gravity is switched off and
 * the ladder transform is tracked. Each frame, vertical input moves the player along the ladder
 * direction until the chest passes the top or bottom. The animator speed runs at 1 while moving
 * and is frozen at 0 otherwise. On rope-swing ladders horizontal input pushes the swing, a jump in
 * the physics step leaves through the shared jump logic, and OnExit always releases the ladder.
 */
using UnityEngine;

namespace Synobex
{
	internal class AIState_Ladder_Idle : AIState_Ladder
    { 
		internal int lastLadderId;
	
        internal AIState_Ladder_Idle(EntityPlayer player) : base(player, AIStateType_Player.Ladder_Idle)
        {
        }


        /// <summary>
        /// Returns -1 when no ladder is held. Unity's bool test on an Object is also false for a
        /// destroyed one.
        /// </summary>
        internal int GetLastLadderId()
		{
			if(ladder)
				return ladder.GetInstanceID();

			return -1;
		}


        protected override void OnEnter()
        {
            base.OnEnter();

			physic.StopAllMotion();
			physic.DisableGravity(true);

			physic.Track(ladder.transform, true, false, false);


			if (this.ladder.isSideWay)
			{
				if (player.direction.IsFacingRight)
                {
					player.animationManager.SetBool(AnimationType.Rope_Climb_Left, true);
				}
				else
                {
					player.animationManager.SetBool(AnimationType.Rope_Climb_Right, true);
				}
			}
			else
			{
                player.animationManager.SetBool(AnimationType.Ladder_Climb, true);
            }



			// Freezes the climb animation on its current frame until IsMovingOnLadder sets the
			// speed back to 1.
			player.animationManager.SetAnimatorSpeed(0);


            // Starts the rope swinging the way the player faces.
            if (this.ladder.hasRopeSwing)
            {
                if(player.direction.IsFacingRight)
					this.ladder.ropeSwing.SwingRight();
                else
					this.ladder.ropeSwing.SwingLeft();
            }

        }


        protected override void OnExit()
        {
			base.OnExit();

			ExitLadder();

			player.animationManager.SetAnimatorSpeed(1);

            player.animationManager.SetBool(AnimationType.Ladder_Climb, false);
			player.animationManager.SetBool(AnimationType.Rope_Climb_Left, false);
			player.animationManager.SetBool(AnimationType.Rope_Climb_Right, false);

		}

        
		internal override void Update()
		{
			// Moves the player; the returned flag is not needed here.
			IsMovingOnLadder();

			//check for button pump
			if (player.animationManager.IsInTransition())
				player.animationManager.SetAnimatorSpeed(1f);


            // The horizontal axis counts only while left or right is pressed, so a leftover axis
            // value does not keep pushing the swing.
            if (ladder.hasRopeSwing)
            {
                
                float axisX;
                if (player.input.isLeft || player.input.isRight)
                    axisX = input.GetAxisXSensitivity();
                else
                    axisX = 0;


                if (axisX > 0)
                    this.ladder.ropeSwing.SwingRight();
                else if (axisX < 0)
                    this.ladder.ropeSwing.SwingLeft();

            }
		}

        /// <summary>
        /// Apply player move along ladder and check if player is on bottom or top
        /// </summary>
        /// <returns></returns>
        private bool IsMovingOnLadder()
		{

			
			float axisY;

			// On rope ladders the vertical axis is read only while up or down is held, while plain
			// ladders read it directly.
			if (ladder.hasRopeSwing)
            {
				if (player.input.isUp || player.input.isDown)
					axisY = player.input.GetAxisYSensitivity();
				else
					axisY = 0;
            }
			else
				axisY = player.input.GetAxisYSensitivity();

			// Climbing stops once the chest is above the highest position or below the lowest. The
			// animator is frozen so the pose holds at the end.
			if (axisY > 0)
			{
				if (IsAtTopOfLadder())
				{
					player.animationManager.SetAnimatorSpeed(0);
					return false;
				}
				else
				{
					player.animationManager.SetAnimatorSpeed(1);
					return physic.InputClimbMoveY(this.ladder.DirectionVector, axisY);
				}
			}
			else if (axisY < 0)
			{
				if (IsAtBottomOfLadder())
				{
					player.animationManager.SetAnimatorSpeed(0);
					return false;
				}
				else
				{
					player.animationManager.SetAnimatorSpeed(1);
					return physic.InputClimbMoveY(this.ladder.DirectionVector, axisY);
				}
			}
			else
			{
				player.animationManager.SetAnimatorSpeed(0);
				return false;
			}
		}


		/// <summary>
		/// Only the jump check runs in the physics step, and climbing is driven from Update.
		/// </summary>
		internal override void FixedUpdate()
		{
			//if jump has been pressed then quit state
			if (CheckForJump(false))
				return;
		}





	 }



}
