/*
 * State at position B that only runs the base entry step and has no timer or exit logic, so it
 * stays until something else changes the FSM.
 */
using UnityEngine;

namespace Synobex
{
    class AIState_Scrapper_B_Shocked : AIState_Scrapper
    {
        internal AIState_Scrapper_B_Shocked (ScrapperSequence entity) : base ( entity, AIStateType_Scrapper.B_Shocked) 
        {
            
        }

        protected override void OnEnter ()
        {
            base.OnEnter ();
        }

        protected override void OnExit ()
        {
            
        }
        
        internal override void Update ()
        {
            
        }

    }
}
