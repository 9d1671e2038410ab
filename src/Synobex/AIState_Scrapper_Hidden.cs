/*
 * Scrapper state that calls HideScrapperUp and activates detectorComeBack on entry, deactivates
 * that detector on exit, and does nothing per frame.
 */
using UnityEngine;

namespace Synobex
{
    class AIState_Scrapper_Hidden : AIState_Scrapper
    {
        internal AIState_Scrapper_Hidden(ScrapperSequence entity) : base(entity, AIStateType_Scrapper.Hidden) { }
        protected override void OnEnter()
        {
            base.OnEnter();
            _entity.HideScrapperUp();
            // The detector is active only while this state lasts, because OnExit switches it off
            // again.
            _entity.detectorComeBack.gameObject.SetActive(true);
        }

        protected override void OnExit()
        {
            _entity.detectorComeBack.gameObject.SetActive(false);
        }
        
        internal override void Update()
        {
        }
    }
}
