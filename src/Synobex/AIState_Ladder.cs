/*
 * Shared ladder and rope behaviour for the player's ladder states. On entry the state takes its
 * ladder from the passed object. It then tests the chest height against the ladder's ends and
 * turns jump input into either a fall or a launch. The launch force mixes the stick direction with
 * the ladder's own velocity or its rope swing. ExitLadder undoes the physics set during the grab
 * and stamps the exit time, and the subclasses call it when they let go of the ladder.
 */
using UnityEngine;

namespace Synobex
{
	/// <summary>
	/// AI state ladder. Base class for grabbing/climbing/idling on ladder
	/// </summary>
	internal class AIState_Ladder : AIState_Player
    { 
		/// <summary>
		/// Set again on each entry from the passed object, and every check below reads it, so each
		/// entry has to supply a ladder.
		/// </summary>
		protected Trigger_Ladder ladder;
	
        internal AIState_Ladder(EntityPlayer player, AIStateType_Player stateType) : base(player, stateType)
        {
			// Starts at -100, well before Time.time, which begins at zero, so a player who has
			// never left a ladder reads as having left long ago.
			timeExitLadder = -100;
        }


        /// <summary>
        /// Time we exit the ladder. Use to prevent instant climbing behaviour
        /// </summary>
        internal float timeExitLadder { get; private set; }


        protected override void OnEnter()
        {
			base.OnEnter();

			// This is a direct cast, so passing anything other than a Trigger_Ladder throws here
			// instead of leaving ladder null.
			ladder = (Trigger_Ladder) PassedObj;
        }


        internal bool IsAtTopOfLadder()
		{
			// Compares world heights only, so on a tilted ladder just the vertical part of the
			// chest position counts.
			return physic.GetChestPosition().y > ladder.GetHighestPosition().y;
		}


        internal bool IsAtBottomOfLadder()
		{
			return physic.GetChestPosition().y < ladder.GetLowestPosition().y;
		}


        /// <summary>
        /// Undoes the grab setup in turn: animation-driven physics off, gravity back on and
        /// tracking of the ladder removed. The facing angle is then reset according to the ladder
        /// kind.
        /// </summary>
        protected void ExitLadder()
        {
			SetPhysicForAnimation(false);
			physic.DisableGravity(false);
			physic.RemoveTrack();

			//reset player direction so prevent unwanted argument with head display
			if(this.ladder.isSideWay)
				player.direction.SetQuarterAngle(0.22f);
			else
				player.direction.RemoveBackAngle(0.22f);


			// Read through timeExitLadder to tell how long ago the player let go.
			timeExitLadder = Time.time;


			player.SetIsInLadder(false);
		}


        /// <summary>
        /// Returns true when the jump press was used and a state change requested. With
        /// keepPlayerDirection false and no horizontal input, the player just drops into Fall.
        /// Otherwise JumpFromLadder may already change state itself, which is why Jump is only
        /// requested while this state is still current.
        /// </summary>
        protected bool CheckForJump(bool keepPlayerDirection = false)
        {
			if(input.HasJumpBeenPressed())
			{
                if (keepPlayerDirection)
                {
                    JumpFromLadder();
                    if (fsm.GetCurrentState() == this)
                        fsm.ChangeState(AIStateType_Player.Jump);
                    return true;
                }
                else
                {

                    float axisX = input.GetAxisXSensitivity();
                    float axisY = input.GetAxisYSensitivity();

                    if(axisX == 0)
                    { 
                        fsm.ChangeState(AIStateType_Player.Fall);
			            return true;
                    }
                    else
                    {
			            JumpFromLadder();
                        // Up and down change the state themselves.
                        if (fsm.GetCurrentState() == this)
                            fsm.ChangeState(AIStateType_Player.Jump);
			            return true;
                    }
                }
			}

			return false;
        }

        /// <summary>
        /// Up input drops into Fall with no launch. Down jumps with x of 0 and y of 15. Any other
        /// input launches from a base force of 10 by 10.
        /// </summary>
        internal void JumpFromLadder()
        {
            InputDirection inputDir = input.GetInputDirection();
            if(inputDir == InputDirection.Up)
            { 
                fsm.ChangeState(AIStateType_Player.Fall);
                return;
            }

            if(inputDir == InputDirection.Down)
            {
                if (this.ladder.isSideWay)
                    physic.Jump(0, 15, player.direction.IsFacingRight);
                else
                    physic.Jump(0, 15, true);
                
                fsm.ChangeState(AIStateType_Player.Jump);
                return;
            }

            // The rope's energy replaces the computed force only while grabbing or idling on a
            // rope-swing ladder.
            bool mustAdaptToRope = false;
            if (this.ladder.hasRopeSwing)
            {
                if(ID == AIStateType_Player.Ladder_Grab || ID == AIStateType_Player.Ladder_Idle)
                    mustAdaptToRope = true;
            }

            //calculate attributes because of velocity of ladder
            Vector3 ladderVelocity;

            bool drawLine = this.ladder.useLadderVelocityWhenJumping;

            if (drawLine)
                ladderVelocity = this.ladder.velocityTracker.GetVelocity();
            else
                ladderVelocity = Vector3.zero;



            float directionX = player.input.GetAxisXSensitivity();

			// Zero horizontal input counts as facing left.
			bool facingRight = (directionX > 0) ? true : false;

            float x = 10;
            float y = 10 + (2 * ladderVelocity.y);

            // Ladder motion toward the jump side counts four times, and motion against it counts
            // once. Facing right with ladder x velocity 2 gives x = 10 + 8 = 18, while -2 gives 8.
            // Facing left mirrors this, so -2 gives 18. ladderVelocity.y adds twice its value to
            // y.
            if (facingRight)
            {
                if(ladderVelocity.x > 0)
                    x += 4 * ladderVelocity.x;
                else
			        x += ladderVelocity.x;
            }
            else
            {
				if(ladderVelocity.x > 0)
					x += -ladderVelocity.x;
				else
					x += -4 * ladderVelocity.x;
			}

			// Keeps x within -20..20, which is at most twice the base force.
			x = Mathf.Clamp(x, -20, 20);

            // Rope energy replaces x only when the swing moves the way the player faces, but y is
            // always replaced by 20 times the energy.
            if (mustAdaptToRope)
            {
                

                if(ladder.ropeSwing.IsGoingRight)
                { 
               
                    if (facingRight)
                        x =  20 * ladder.ropeSwing.Energy;
                }
                else
                { 
                    if (!facingRight)
                        x =  20 * ladder.ropeSwing.Energy;
                }



                y = 20 * ladder.ropeSwing.Energy;
            }
                



			physic.Jump(x, y, facingRight);

			// Facing follows the launch direction picked from the stick.
			player.direction.SetFacingRight(facingRight, 0.1f);
		}

	 }



}
