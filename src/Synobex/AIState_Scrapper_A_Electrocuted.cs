/*
 * Escape state entered when the scrapper at position A is electrocuted: it unlocks an achievement,
 * plays the burnt sound and the Escape animation, and after 2.75 s goes to Hidden. On exit, unless
 * the game is over, it switches the entity to its after-escape checkpoints and registers the first
 * one as the player's spawn point.
 */
using UnityEngine;

namespace Synobex
{
    class AIState_Scrapper_A_Electrocuted : AIState_Scrapper
    {
        internal AIState_Scrapper_A_Electrocuted (ScrapperSequence entity) : base ( entity, AIStateType_Scrapper.A_Electrocuted) 
        {

        }

        protected override void OnEnter ()
        {
            base.OnEnter ();

            AchievementManager.GetInterface().UnlockAchievement(Achievement.ACH_SHOCKTHERAPY);

            AudioBridge.PlayFx(AudioCreatures.Scrapper_Burnt, _entity.rootMove);
            _entity.animScrapper.Play("Escape");
        }

        protected override void OnExit ()
        {
            // At game over the spawn point is left unchanged.
            if(_entity.player.IsGameOver())
            {
                return;
            }
            
            _entity.SetCheckpoint_AfterEscape();
            _entity.player.RegisterSpawnPoint(_entity.checkPoints_AfterEscape[0].GetComponent<CheckPoint>().GetCheckPointId());
        }
        
        internal override void Update ()
        {
            // Update does not call base.Update, so the delayed sound feature is not used here.
            if(Time.time > (TimeEnteredState + 2.75f))
            {
                _entity.fsm.ChangeState(AIStateType_Scrapper.Hidden);
            }
        }
    }
}
