/*
 * Attack at position A that goes to A_Idle when the shared attack timer runs out.
 */
using UnityEngine;

namespace Synobex
{
    class AIState_Scrapper_A_Attack : AIState_Scrapper_Attack
    {
        internal AIState_Scrapper_A_Attack (ScrapperSequence entity) 
            : base ( entity, AIStateType_Scrapper.A_Attack) 
        {

        }

        protected override void GoToNextState ()
        {
            _entity.fsm.ChangeState(AIStateType_Scrapper.A_Idle);
        }
    }
}
