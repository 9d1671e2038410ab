/*
 * Swims under input with a bubble rate of 6. Each fixed step it splashes out when the player
 * leaves the water, dashes in the input direction on jump, and falls back to Swim_Idle when there
 * is no input.
 */
using UnityEngine;

namespace Synobex
{
    class AIState_Swim_Move : AIState_Swim
    {
        public AIState_Swim_Move(EntityPlayer player) : base(player, AIStateType_Player.Swim_Move)
        {

        }

        protected override void OnEnter()
        {
            base.OnEnter();

            player.animationManager.SetBool(AnimationType.Swim_Move, true);
        }

        internal override void Update()
        {
            base.Update();
            UpdateBubbleRate(6f);
        }


        protected override void OnExit()
        {
            base.OnExit();
            player.animationManager.SetBool(AnimationType.Swim_Move, false);

        }

        internal override void FixedUpdate()
        {
            if (CheckIsInWaterAndSplashOut()) return;

            player.direction.CheckForFlipInputAxis();

            // The dash is aimed by the current input; the impulse is applied before Swim_Dash is
            // entered.
            if (input.HasJumpBeenPressed())
            {

                SwimDash();

                fsm.ChangeState(AIStateType_Player.Swim_Dash);
                return;
            }

            // Swim both applies the movement and reports whether there was input.
            if (!Swim())
            {
                fsm.ChangeState(AIStateType_Player.Swim_Idle);
                return;
            }

        }
    }
}
