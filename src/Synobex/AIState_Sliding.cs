/*
 * Slides the player down a slope. On entry it saves the incoming velocity and stops all motion. It
 * then faces along the slope's orientation, picks the matching slide animation, releases the wheel
 * and starts a rolling sound. Each fixed step gives a torque kick on the first step only. It
 * leaves for Fall when the ground is lost, Glide when the slope ends, and Freefall on a jump or
 * when stuck.
 */
using UnityEngine;

namespace Synobex
{
    class AIState_Sliding : AIState_Player
    {
        public AIState_Sliding(EntityPlayer player) : 
            base(player, AIStateType_Player.Sliding)
        {
        }

        float slidingStartY;
        bool firstUpdate;
        AudioSpawn audioObj;



        float durationFallWithoutVelocity;

        /// <summary>
        /// Kept so a jump pressed right after entry can carry the speed the player had before
        /// sliding.
        /// </summary>
        internal Vector3 velocityOnEnter { get; private set; }

        protected override void OnEnter()
        {
            base.OnEnter();
            velocityOnEnter = player.physic.Velocity;
            physic.StopAllMotion();

            if (player.groundScan.hasFreefallPlatform)
            {
                // The wheel rotation cap applies only on freefall platforms; OnExit removes it.
                physic.CapWheelRotation(hasCap: true);
            }

            player.direction.SetFacingRight(player.groundScan.SlopeLeftDownToRightUp());
            player.direction.SetQuarterAngle();

            if (player.direction.IsFacingRight)
            {
                player.animationManager.SetBool(AnimationType.Robot_Slide_Right, true);
            }
            else
            {
                player.animationManager.SetBool(AnimationType.Robot_Slide_Left, true);
            }


            physic.ReleaseWheel();

            slidingStartY = physic.GetPlayerPosition().y;

            firstUpdate = true;
            audioObj = AudioBridge.PlayFx(AudioRobot.V3_RollOnSlope);
            durationFallWithoutVelocity = 0f;

        }
        protected override void OnExit()
        {
            base.OnExit();
            physic.ResetWheel();
            physic.CapWheelRotation(hasCap: false);

            player.animationManager.SetBool(AnimationType.Robot_Slide_Right, false);
            player.animationManager.SetBool(AnimationType.Robot_Slide_Left, false);
            audioObj.RequestFadeOut(0.2f);
        }



        internal override void FixedUpdate()
        {
            if (firstUpdate)
            {
                // A one-time torque of 10 against the scanned slope direction starts the roll.
                int slopeDirection = -player.groundScan.SlopeDirection();
                physic.ApplyTorqueNow(10f * slopeDirection);
                firstUpdate = false;
            }


         

            bool btnMove = player.groundScan.Scan();
            if (!btnMove)
            {
                fsm.ChangeState(AIStateType_Player.Fall);
                return;
            }

            if (!player.groundScan.IsOnASlope())
            {
                float distanceFallen = slidingStartY - physic.GetPlayerPosition().y;
                distanceFallen = Mathf.Clamp(distanceFallen, 0f, 3f);
                // The slope has ended; Glide receives 0.1 as its passed value.
                fsm.ChangeState(AIStateType_Player.Glide, .1f);
                return;
            }

     




            if (input.HasJumpBeenPressed())
            {
                // Within twice the jump threshold after entry, the wheel gets its entry velocity
                // back and the jump uses it. Later jumps use a fixed force of 5 and an impulse of
                // 9.
                if (Time.time < player.input.JumpThreshold() * 2f + TimeEnteredState)
                {
                    physic.ResetWheel();
                    physic.SetVelocityWheel(velocityOnEnter);
                    Jump(true, velocityOnEnter, 1f);
                    fsm.ChangeState(AIStateType_Player.Freefall);

                    return;
                }
                float jumpMinForce;
                float jumpImpulse;
                jumpMinForce = 5f;
                jumpImpulse = 9f;
                physic.Jump(jumpMinForce, jumpImpulse);
                fsm.ChangeState(AIStateType_Player.Freefall);


                return;
            }

            Vector3 velocity = player.velocityTracker.GetVelocity();

            // Vertical speed under 0.05 counts as stuck. Time.deltaTime inside FixedUpdate gives
            // the fixed step, so at 0.02 s it takes about 25 still steps (0.5 s) before an
            // automatic jump to Freefall. Any movement resets the count.
            if (Mathf.Abs(velocity.y) < .05f)
            {
                durationFallWithoutVelocity += Time.deltaTime;

                if (durationFallWithoutVelocity > .5f)
                {
                    Logger.Warning("Auto-Unstuck!");
                    Jump(false, 1f);
                    fsm.ChangeState(AIStateType_Player.Freefall);
                }
            }
            else
            {
                durationFallWithoutVelocity = 0f;
            }
        }

        internal override void FixedUpdatePost()
        {

        }

    }
}
