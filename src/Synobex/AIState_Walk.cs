using UnityEngine;

namespace Synobex
{
    /// <summary>
    /// The first step of walking: it hands over to Run, which moves the player.
    /// </summary>
    class AIState_Walk : AIState_Player
    {
        public AIState_Walk(EntityPlayer player) : 
            base(player, AIStateType_Player.Walk)
        {
        }

        internal override void FixedUpdate()
        {
            fsm.ChangeState(AIStateType_Player.Run);
        }

    }
}
