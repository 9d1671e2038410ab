/*
 * Shared attack state for positions A and B. OnEnter enables the claw collider, plays the attack
 * sound and either queues a fresh Attack clip behind a running one or rewinds and crossfades it.
 * It schedules the launcher sound at 1.1 s, turns the claw off at 1.25 s and calls GoToNextState
 * after duration_extended. Subclasses override GoToNextState to choose the following idle state.
 */
using UnityEngine;

namespace Synobex
{
    class AIState_Scrapper_Attack : AIState_Scrapper
    {
        bool checkForDeactivation;
        float deactivateAtTime;

        /// <summary>
        /// Seconds until exit; 3.6 by default, and B_Attack raises it to 4.6 in its constructor.
        /// </summary>
        protected float duration_extended = 3.6f;
        float exitAt;
        
        internal AIState_Scrapper_Attack (ScrapperSequence entity, AIStateType_Scrapper stateType) 
            : base ( entity, stateType) 
        {

        }

        protected override void OnEnter ()
        {
            base.OnEnter ();
            _entity.SetColliderClawActive(true);

            AudioBridge.PlayFx(AudioCreatures.Scrapper_Attack, _entity.rootMove);

            if(_entity.animScrapper.IsPlaying("Attack"))
            {
                _entity.animScrapper.CrossFadeQueued("Attack", 0.25f, (QueueMode)2);
            }
            else
            {
                _entity.animScrapper.Rewind("Attack");
                _entity.animScrapper.CrossFade("Attack", 0.25f);
            }

            exitAt = Time.time + duration_extended;

            checkForDeactivation = true;
            // The claw is only dangerous for the first 1.25 s; OnExit turns it off again in case
            // the state ends sooner.
            deactivateAtTime = Time.time + 1.25f;

            delayedSound = AudioCreatures.Scrapper_Attack_Launcher;
            playDelayedSoundAt = Time.time + 1.1f;
        }

        protected override void OnExit ()
        {
            _entity.SetColliderClawActive(false);
        }

        internal override void Update ()
        {
            base.Update ();

            if(checkForDeactivation)
            {
                if(Time.time > deactivateAtTime)
                {
                    checkForDeactivation = false;
                    _entity.SetColliderClawActive(false);
                }
            }
            
            if(Time.time > exitAt)
            {
               // Called on every frame past exitAt until the override changes the state; the base
               // version does nothing, so the state stays.
               GoToNextState();
            }
        }

        protected virtual void GoToNextState()
        {
            
        }
    }
}
