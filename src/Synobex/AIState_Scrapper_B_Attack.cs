/*
 * Attack at position B that lasts 4.6 s and then goes to B_Idle.
 */
using UnityEngine;

namespace Synobex
{
    class AIState_Scrapper_B_Attack : AIState_Scrapper_Attack
    {
        internal AIState_Scrapper_B_Attack (ScrapperSequence entity) 
            : base ( entity, AIStateType_Scrapper.B_Attack) 
        {
            duration_extended = 4.6f;
        }

        protected override void GoToNextState ()
        {
            _entity.fsm.ChangeState(AIStateType_Scrapper.B_Idle);
        }
    }
}
