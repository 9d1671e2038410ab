/*
 * Covers a short dash while swimming. The impulse is applied by the caller before entering this
 * state. Here the dash plays its animation and sound, emits bubbles at rate 40 when deep, and
 * keeps steering from input. After a 0.25 s grace period it moves to Swim_Move or Swim_Idle
 * depending on input.
 */
using UnityEngine;

namespace Synobex
{
    class AIState_Swim_Dash : AIState_Swim
    {
        public AIState_Swim_Dash(EntityPlayer player) : base(player, AIStateType_Player.Swim_Dash)
        {

        }

        protected override void OnEnter()
        {
            base.OnEnter();
            player.animationManager.SetBool(AnimationType.Swim_Dash, true);

            AudioBridge.PlayFx(AudioRobot.V3_Dive_Swim);
        }

        internal override void Update()
        {
            base.Update();
            UpdateBubbleRate(40f);

        }




        protected override void OnExit()
        {
            base.OnExit();
            player.animationManager.SetBool(AnimationType.Swim_Dash, false);
        }

        internal override void FixedUpdate()
        {
            // Leaving the water ends the dash before any steering.
            if (CheckIsInWaterAndSplashOut()) return;


            player.direction.CheckForFlipInputAxis();
            bool hasInput = Swim();

            float gracePeriod = .25f;
            // During the grace period, input still steers but no state change happens.
            if (Time.time > TimeEnteredState + gracePeriod)
            {
                if (hasInput)
                {
                    fsm.ChangeState(AIStateType_Player.Swim_Move);
                    return;
                }

                fsm.ChangeState(AIStateType_Player.Swim_Idle);
                return;
            }

        }

    }
}
