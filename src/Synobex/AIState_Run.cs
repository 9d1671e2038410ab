/*
 * Handles ground running. Each fixed step it starts the run animation after an optional delay,
 * rechecks the ground and applies horizontal input. It then picks a next state in priority order:
 * Fall when the ground is lost, a ladder climb or jump, slope handling, Idle when input stops,
 * push/pull of a movable object, a lever and dance. Only when none applies does it keep the player
 * pressed to the ground.
 */
using UnityEngine;

namespace Synobex
{
    class AIState_Run : AIState_Player
    {

        public AIState_Run(EntityPlayer player) : base(player, AIStateType_Player.Run)
        {
        }
        protected override void OnEnter()
        {
            base.OnEnter();
            player.physic.FixRotation(false);
            player.direction.SetQuarterAngle();

            // PassedObj is the animation delay and must be a boxed float or null; null means no
            // delay.
            OnEnter((float)(PassedObj ?? 0f));
        }

        float delayAnimBy;
        bool playedAnim;

        /// <summary>
        /// Grounder IK is turned on for the run; OnExit sets it back to 0.
        /// </summary>
        void OnEnter(float delay)
        {
            delayAnimBy = delay;
            player.SetGrounderFBBIK(1f);
            playedAnim = false;
        }


        protected override void OnExit()
        {
            base.OnExit();
            physic.ResetWheelResistance();

            player.SetGrounderFBBIK(0f);
            player.animationManager.SetBool(AnimationType.Run, false);
        }



        internal override void FixedUpdate()
        {
            if (!playedAnim)
            {
                // With a passed delay of 0.3, the Run animation starts on the first fixed step
                // more than 0.3 s after entry.
                if (Time.time - TimeEnteredState > delayAnimBy)
                {
                    player.animationManager.SetBool(AnimationType.Run, true);
                    playedAnim = true;
                }
            }
            CheckFeetInWater();

            // Losing the ground wins over every input.
            bool btnMove = player.groundScan.Scan();

            if (!btnMove)
            {
                fsm.ChangeState(AIStateType_Player.Fall);
                return;
            }


            // This result drives both the slope check and the Idle check below.
            bool hasMovement = physic.InputMoveX(1f);
            player.direction.CheckForFlipInputAxis();

            StopMotionOnMovable();

            if (input.HasJumpBeenPressed())
            {
                // In a ladder, jump starts a climb with the cached ladder instead of jumping.
                if (player.IsInLadder())
                {
                    fsm.ChangeState(AIStateType_Player.Ladder_Climb, player.ladderCache);
                }

                else
                {
                    Jump(true, 1f);
                    fsm.ChangeState(AIStateType_Player.Freefall);
                }

                return;
            }



            // Every slope path returns, so the flat-ground checks below never run on a slope. With
            // input, a horizontal speed above 0.5 in the facing direction switches to Fall.
            if (player.groundScan.IsOnASlope())
            {
                if (hasMovement)
                {
                    Vector2 velocity = player.velocityTracker.GetVelocity();
                    if (player.GetDirection().IsFacingRight)
                    {
                        if (velocity.x > 0.5f)
                        {
                            fsm.ChangeState(AIStateType_Player.Fall);
                            return;
                        }
                    }
                    else
                    {
                        if (velocity.x < -0.5f)
                        {
                            fsm.ChangeState(AIStateType_Player.Fall);
                            return;
                        }
                    }

                }

                // Going uphill while already moving down switches to Sliding. Otherwise a small
                // wheel resistance of 0.05 is added, which OnExit resets. Downhill always slides.
                if (player.groundScan.IsGoingUpSlope())
                {
                    if (physic.Velocity.y < 0f)
                    {
                        fsm.ChangeState(AIStateType_Player.Sliding);
                    }
                    else
                    {
                        physic.AddWheelResistance(.05f);
                    }

                }
                else
                {
                    fsm.ChangeState(AIStateType_Player.Sliding);
                }
                return;
            }

            if (!hasMovement)
            {
                fsm.ChangeState(AIStateType_Player.Idle);
                return;
            }

            // A push or pull needs a movable object that either allows pushing without a grab or
            // has pull held, and the joint must connect. For a kinematic box, Push_Pull is entered
            // only when MoveKinematic returns false; otherwise the run continues.
            if (ScanForPullObject())
            {
                MovableObject movableObject = player.movableObjectScan.handleCollider.GetComponent<MovableObject>();

                if (movableObject)
                {
                    bool pushPull = false;            
                    
                    if (movableObject.playerCanPushWithoutGrab)
                        pushPull = true;               
                    else if (input.IsPullHeld())                   
                        pushPull = true;
 


                    if (pushPull && player.movableObjectJoint.TryToConnect())
                    {

                        MovableObject movableObject2 = player.movableObjectScan.handleCollider.GetComponent<MovableObject>();
                        if (movableObject2.movableType == MovableType.KinematicBox)
                        {
                            if (!player.movableObjectJoint.movableObject.MoveKinematic(true, player.direction.IsFacingRight))
                            {
                                fsm.ChangeState(AIStateType_Player.Push_Pull);
                                return;
                            }

                        }
                        else
                        {
                            // CASSETTE OU NORMAL MASS
                            fsm.ChangeState(AIStateType_Player.Push_Pull);
                            return;
                        }

                    }
                }

            }

            // A lever needs a fresh pull press and a lever found at the player's position.
            if (input.HasPullBeenPressed() && player.leverScan.Scan(physic.GetPlayerPosition()))
            {
                fsm.ChangeState(AIStateType_Player.Lever);
                return;
            }

            if (input.HasDanceBeenPressed())
            {
                fsm.ChangeState(AIStateType_Player.Dance);
                return;
            }

            // Reached only when no transition happened this step.
            KeepOnGround();
        }

    }
}
