/*
 * Base for the game-over states. It blocks interruption, stops the run animation and plays a robot
 * voice through an overridable hook. After respawnDelay seconds it counts a game-over stat and
 * moves to Void, fading the screen out just before. Subclasses must change the delay after
 * base.OnEnter, which resets it to 1.4. Sounds held in audioObj or audioObj2 are faded on exit.
 */
namespace Synobex
{
  using System;
  using UnityEngine;

  internal abstract class AIState_GameOver : AIState_Player
  {
    protected float respawnDelay;

    protected AudioSpawn audioObj;
    protected AudioSpawn audioObj2;
    private bool trigeredFadeOut;

    internal AIState_GameOver(EntityPlayer player, AIStateType_Player aiStateType) : base(player, aiStateType)
    {
      stateCanBeInterupted = false;
    }

    protected override void OnEnter()
    {
      base.OnEnter();
      player.animationManager.SetBool(AnimationType.Run, false);
      // The hook runs before the subclass's own OnEnter body continues.
      PlayGameOverRobotAudio();

      respawnDelay = 1.4f;
      trigeredFadeOut = false;
    }

    protected virtual void PlayGameOverRobotAudio()
    {
      audioObj = AudioBridge.PlayFx(AudioRobot.GameOver_RobotVox_Falling_Big);
    }

    protected override void OnExit()
    {
      base.OnExit();

      if ((audioObj != null) && audioObj.IsActive)
      {
        audioObj.RequestFadeOut(0.2f);
      }

      audioObj = null;

      if (this.audioObj2 != null && this.audioObj2.IsActive)
      {
        this.audioObj2.RequestFadeOut(0.2f);
      }

      this.audioObj2 = null;
    }

    internal override void Update()
    {
      float time = (Time.time - TimeEnteredState);

      if (time > respawnDelay)
      {
        AchievementManager.GetInterface().SetStat_Int(Stats.STAT_GAMEOVER, 1);
        fsm.ChangeState(AIStateType_Player.Void);
      }

      // The fade starts 0.35 s before the deadline and lasts 0.3 s. With 1.4 it runs from 1.05 to
      // 1.35, finishing before the switch.
      if (!this.trigeredFadeOut && time > respawnDelay - 0.35f)
      {
        FaderInOut.Instance.FadeOut(0.3f);
        this.trigeredFadeOut = true;
      }
    }
  }
}
