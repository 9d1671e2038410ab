/*
 * Final attack at position C: it enables the claw, moves the scrapper to C and puts the player
 * into the electrocuted death state for 5 s. It plays ComeBack with Attack queued behind it at a
 * 0.5 s crossfade and schedules the come-back sound 0.3 s in. After 30 s in the state it goes to
 * B_Idle.
 */
using UnityEngine;

namespace Synobex
{
    class AIState_Scrapper_C_Attack : AIState_Scrapper
    {
        internal AIState_Scrapper_C_Attack (ScrapperSequence entity) : base ( entity, AIStateType_Scrapper.C_Attack) 
        {
            
        }

        protected override void OnEnter ()
        {
            base.OnEnter ();

            // The claw object is enabled directly here, and OnExit turns it off again through
            // SetColliderClawActive.
            _entity.colliderAttackClaw.SetActive(true);
            _entity.ScrapperPosition_C();
            _entity.player.ChangeState(PlayerStateType.Dead_Electrocuted, 5f);
            _entity.animScrapper.Play("ComeBack");
            _entity.animScrapper.CrossFadeQueued("Attack", 0.5f);

            AudioBridge.PlayFx(AudioCreatures.Scrapper_Attack, _entity.rootMove);

            delayedSound = AudioCreatures.Scrapper_ComeBack;
            playDelayedSoundAt = Time.time + 0.3f;
        }

        protected override void OnExit ()
        {
            _entity.SetColliderClawActive(false);
        }
        
        internal override void Update ()
        {
            base.Update ();

            if((Time.time-TimeEnteredState)>30f)
            {
                _entity.fsm.ChangeState(AIStateType_Scrapper.B_Idle);
            }
        }
    }
}
