/*
 * Idle at position B: it starts a looped zap sound, moves the scrapper to position B and starts
 * the Idle animation, or queues it after the current clip with a 0.6 s crossfade. The sound is
 * created on the first entry, kept from despawning and replayed on later entries. OnExit stops it.
 * Update does nothing, so leaving this state depends on code outside it.
 */
using UnityEngine;

namespace Synobex
{
    class AIState_Scrapper_B_Idle : AIState_Scrapper
    {
        AudioSpawn audioSpawn;

        internal AIState_Scrapper_B_Idle (ScrapperSequence entity) 
            : base ( entity, AIStateType_Scrapper.B_Idle) 
        {
            
        }
        
        protected override void OnEnter ()
        {
            base.OnEnter ();

            if(audioSpawn == null)
            {
                audioSpawn = AudioBridge.PlayFx(AudioCreatures.Scrapper_Zap_Looped, _entity.rootMove);
                audioSpawn.PreventDespawn(true);
            }
            else
            {
                audioSpawn.Play();
            }

            _entity.ScrapperPosition_B();

            if(!_entity.animScrapper.isPlaying)
            {
                _entity.animScrapper.Play("Idle");
            }
            else
            {
                _entity.animScrapper.CrossFadeQueued("Idle", 0.6f);
            }
        }

        protected override void OnExit ()
        {
            audioSpawn.RequestStop();
        }

        internal override void Update ()
        {
            
        }
    }
}
