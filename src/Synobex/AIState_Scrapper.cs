/*
 * Base for the scrapper's FSM states: it holds the ScrapperSequence and plays at most one delayed
 * sound per entry. A subclass sets delayedSound and playDelayedSoundAt, an absolute Time.time, in
 * its OnEnter after calling base.OnEnter, which clears soundPlayed. Update plays the sound at the
 * entity's rootMove once that time has passed.
 */
using UnityEngine;
using Synobex;

namespace Synobex
{
    class AIState_Scrapper : AIState<AIStateType_Scrapper>
    {
        protected readonly ScrapperSequence _entity;
        
        private bool soundPlayed;
        protected AudioCreatures delayedSound = AudioCreatures.None;
        /// <summary>
        /// Read as an absolute Time.time, so subclasses set it relative to now; delayedSound keeps
        /// its last value across later entries.
        /// </summary>
        protected float playDelayedSoundAt = 1f;
        
        protected AIState_Scrapper(ScrapperSequence entity, AIStateType_Scrapper stateType) : base(stateType)
        {
            _entity = entity;
        }

        protected override void OnEnter ()
        {
            soundPlayed = false;
        }

        protected override void OnExit ()
        {
            
        }

        internal override void Update ()
        {
            base.Update ();

            if(delayedSound==AudioCreatures.None)
            {
                return;
            }

            if(!soundPlayed)
            {
                if(Time.time > playDelayedSoundAt)
                {
                    AudioBridge.PlayFx(delayedSound, _entity.rootMove);
                    soundPlayed = true;
                }
            }
        }
    }
}
