/*
 * Electrocuted state at position B: it plays a zap sound and the Electrocuted animation, then
 * waits. Nothing times out until StartCountdown is called from outside. 8.5 s later it stops the
 * sound, crossfades to GoBackToIdle over 0.35 s and then goes to B_Idle. For example,
 * StartCountdown at 10 s starts the fade at 18.5 s and changes state just after 18.85 s.
 */
using UnityEngine;

namespace Synobex
{
    class AIState_Scrapper_B_Electrocuted : AIState_Scrapper
    {
        AudioSpawn audioSpawn;

        bool hasCountdown;
        float exitAt;

        bool isOnTheWayBack;
        float exitStateAt;

        internal AIState_Scrapper_B_Electrocuted (ScrapperSequence entity) : base ( entity, AIStateType_Scrapper.B_Electrocuted) 
        {
            
        }

        protected override void OnEnter ()
        {
            base.OnEnter ();

            if(audioSpawn == null)
            {
                audioSpawn = AudioBridge.PlayFx(AudioCreatures.Scrapper_Zap, _entity.rootMove);
                // Created once and kept from despawning; later entries replay the same sound.
                audioSpawn.PreventDespawn(true);
            }
            else
            {
                audioSpawn.Play();
            }

            _entity.animScrapper.Play("Electrocuted");

            // Both flags are cleared on every entry, so each visit needs its own StartCountdown
            // call.
            hasCountdown = false;
            isOnTheWayBack = false;
        }

        internal void StartCountdown()
        {
            hasCountdown = true;
            exitAt = Time.time + 8.5f;
        }

        protected override void OnExit ()
        {
            
        }
        
        internal override void Update ()
        {
            // Once the return fade has begun, the countdown is no longer checked; only the 0.35 s
            // exit timer matters.
            if(isOnTheWayBack)
            {
                if(Time.time > exitStateAt)
                {
                    _entity.fsm.ChangeState(AIStateType_Scrapper.B_Idle);
                }
                return;
            }

            if(!hasCountdown)
            {
                return;
            }

            
            if(Time.time > exitAt)
            {
                audioSpawn.RequestStop();

                _entity.animScrapper.CrossFade("GoBackToIdle", 0.35f);
                isOnTheWayBack = true;
                exitStateAt = Time.time + 0.35f;
            }
        }
    }
}
