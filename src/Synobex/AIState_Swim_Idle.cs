/*
 * Floats in water without input. It points the water trail downward and emits few bubbles. Each
 * fixed step it returns to Idle when out of water, dashes from idle on jump and switches to
 * Swim_Move as soon as input moves the player.
 */
using UnityEngine;

namespace Synobex
{
    class AIState_Swim_Idle : AIState_Swim
    {
        public AIState_Swim_Idle(EntityPlayer player) : base(player, AIStateType_Player.Swim_Idle)
        {

        }

        protected override void OnEnter()
        {
            base.OnEnter();
            player.animationManager.SetBool(AnimationType.Swim_Idle, true);

            player.playerFx.OrientWaterTrail(0, -1f);

        }

        protected override void OnExit()
        {
            base.OnExit();
            player.animationManager.SetBool(AnimationType.Swim_Idle, false);
        }



        internal override void Update()
        {
            base.Update();

            UpdateBubbleRate(1f);

        }

        internal override void FixedUpdate()
        {
            player.direction.CheckForFlipInputAxis();

            // Unlike the moving states, leaving the water here goes straight to Idle with no
            // splash-out jump.
            player.waterScan.Scan();
            if (!player.waterScan.isInWater)
            {
                fsm.ChangeState(AIStateType_Player.Idle);
                return;
            }

            // The dash impulse is applied before the state change, so Swim_Dash starts already
            // moving.
            if (input.HasJumpBeenPressed())
            {
                SwimDashFromIdle();

                fsm.ChangeState(AIStateType_Player.Swim_Dash);
                return;
            }

            if (Swim())
            {
                fsm.ChangeState(AIStateType_Player.Swim_Move);
                return;
            }




        }

    }
}
