/*
 * Base class for the three swim states. Water physics (low gravity, high drag, no friction) and
 * grounder IK are set only when entering from outside the swim states. They are undone only when
 * leaving to a state outside them, so moving between Swim_Idle, Swim_Move and Swim_Dash keeps the
 * water setup. The class also supplies the shared actions the subclasses call: swimming from
 * input, dashing, splashing out of the water and setting bubble particles by depth.
 */
using UnityEngine;

namespace Synobex
{
    class AIState_Swim : AIState_Player
    {

        public AIState_Swim(EntityPlayer player, AIStateType_Player stateType) :
            base(player, stateType)
        {

        }
        /// <summary>
        /// Impulse magnitude shared by both dash forms.
        /// </summary>
        readonly float pulseForce = 25f;

        protected override void OnEnter()
        {
            base.OnEnter();
            player.playerFx.PlayWaterTrail();

            if (PreviousState == AIStateType_Player.Swim_Dash || PreviousState == AIStateType_Player.Swim_Move || PreviousState == AIStateType_Player.Swim_Idle)
            {
                // do nothing
            }
            else
            {
                player.SetGrounderFBBIK(0f, true);
                player.physic.SetGravityScale(.2f);
                player.physic.SetLinearDrag(10f);
                physic.SetFriction(0);
            }
        }


        protected override void OnExit()
        {
            base.OnExit();
            if (NewState == AIStateType_Player.Swim_Dash || NewState == AIStateType_Player.Swim_Move || NewState == AIStateType_Player.Swim_Idle)
            {
                // do nothing
            }
            else
            {
                player.SetGrounderFBBIK(1f, true);
                player.physic.ResetGravityScale();
                player.physic.ResetLinearDrag();
                physic.ResetFriction();
                player.playerFx.StopWaterTrail();
            }

        }

        /// <summary>
        /// Returns true after jumping out of the water to Freefall, so the caller must stop its
        /// step. The jump uses an upward pulse of 20, plus a horizontal force of 5 only when the
        /// input is left or right.
        /// </summary>
        protected bool CheckIsInWaterAndSplashOut()
        {

            player.waterScan.Scan();

            if (player.waterScan.isInWater)
            {
                return false;
            }


            float pulse = 20f;

            float xForce2;
            InputDirection direction = player.GetInputDirection();
            if (direction == InputDirection.Left || direction == InputDirection.Right)
                xForce2 = 5;
            else
                xForce2 = 0;

            physic.Jump(xForce2, pulse);
            fsm.ChangeState(AIStateType_Player.Freefall);
            return true;
        }

        internal float lastSwimPulse { get; private set; }

        /// <summary>
        /// The input is normalised, y is boosted by 10% and the result is scaled by 25. Input (1,
        /// 1) gives (0.707, 0.707), then (0.707, 0.778), then about (17.7, 19.4). Zero input
        /// normalises to zero, so the pulse is zero.
        /// </summary>
        internal void SwimDash()
        {
            float x = player.input.GetAxisXSensitivity();
            float y = player.input.GetAxisYSensitivity();
            Vector2 dir = new Vector2(x, y);
            dir = dir.normalized;
            dir.y *= 1.1f;
            dir *= pulseForce;
            physic.SwimPulse(dir.x, dir.y);
            PostDash();
        }

        /// <summary>
        /// With no input to aim by, the dash goes 25 in the facing direction and 6 upward.
        /// </summary>
        internal void SwimDashFromIdle()
        {
            if (player.direction.IsFacingRight)
            {
                physic.SwimPulse(pulseForce, 6f);
            }
            else
            {
                physic.SwimPulse(-pulseForce, 6f);
            }
            PostDash();
        }
        /// <summary>
        /// Records the dash time; IsInDash reports true for 1.5 s after it.
        /// </summary>
        void PostDash()
        {
            lastSwimPulse = Time.time;
            player.playerFx.OrientWaterTrail(-player.input.GetAxisXSensitivity(), player.input.GetAxisYSensitivity());
        }

        internal bool IsInDash()
        {
            if (Time.time> lastSwimPulse + 1.5f)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The input is scaled by 60, and upward input is boosted 1.7 times. A y of 0.5 gives 30,
        /// then 51. Returns whether any input was given, which the subclasses use to pick their
        /// next state.
        /// </summary>
        internal bool Swim()
        {
            float x = player.input.GetAxisXSensitivity();
            float y = player.input.GetAxisYSensitivity();


            bool hasInput = x != 0 || y != 0;

            if (hasInput)
            {
                float xx = x * 60f;
                float yy = y * 60f;
                if (yy > 0f)
                {
                    yy *= 1.7f;
                }

                physic.Swim(xx, yy);
                player.playerFx.OrientWaterTrail(-x, y);
                return true;
            }


            return false;
        }

        /// <summary>
        /// Bubbles appear only deeper than 2 units; shallower, the rate is set to 0.
        /// </summary>
        protected void UpdateBubbleRate(float rate)
        {
            float depth = player.waterScan.GetPlayerDepth();

            if (depth > 2f)
            {
                player.playerFx.SetWaterTrailParticles(rate);
            }
            else
            {
                player.playerFx.SetWaterTrailParticles(0f);
            }
        }
    }
}
