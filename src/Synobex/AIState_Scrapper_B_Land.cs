/*
 * Landing at position B: it plays the attack sound and the ComeBack animation, schedules the
 * come-back sound 0.3 s after entry and goes to B_Idle once the clip's length has passed.
 */
using UnityEngine;

namespace Synobex
{
    class AIState_Scrapper_B_Land : AIState_Scrapper
    {
        float duration;

        internal AIState_Scrapper_B_Land (ScrapperSequence entity) 
            : base ( entity, AIStateType_Scrapper.B_Land) 
        {
            // The clip length is read when the state is constructed, so the ComeBack clip must
            // already be on the entity's animation at that time.
            duration = _entity.animScrapper["ComeBack"].length;
        }

        protected override void OnEnter ()
        {
            base.OnEnter ();

            AudioBridge.PlayFx(AudioCreatures.Scrapper_Attack, _entity.rootMove);

            _entity.ScrapperPosition_B();
            _entity.animScrapper.Play("ComeBack");

            delayedSound = AudioCreatures.Scrapper_ComeBack;
            playDelayedSoundAt = Time.time + 0.3f;
        }

        protected override void OnExit ()
        {
            
        }
        
        internal override void Update ()
        {
            base.Update ();

            if(Time.time > (duration + TimeEnteredState))
            {
                _entity.fsm.ChangeState(AIStateType_Scrapper.B_Idle);
            }

        }
    }
}
