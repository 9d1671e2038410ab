using UnityEngine;

namespace Synobex
{
    /// <summary>
    /// No behaviour per physics step: no ground, input or transition checks run in this state.
    /// </summary>
    class AIState_Walk : AIState_Player
    {
        public AIState_Walk(EntityPlayer player) : 
            base(player, AIStateType_Player.Walk)
        {
        }

        internal override void FixedUpdate()
        {
        }

    }
}
