/*
 * Lava game over: the camera stops following and the body sinks under low gravity and heavy drag.
 * The lava animation and burning effect play for 3 s while the color darkens to black, and an
 * achievement unlocks. Both the long voice and the burning sound are kept in the base's audio
 * fields, so the base fades them on exit.
 */
namespace Synobex
{
  using PrisaRia;
  using UnityEngine;

  internal class AIState_Lava : AIState_GameOver
  {
    private ColorMixerShader mixerAmbiantColor;

    internal AIState_Lava(EntityPlayer player) : base(player, AIStateType_Player.GameOver_Lava)
    {
      this.mixerAmbiantColor = new ColorMixerShader(player.bodyMaterial, "_Color");
    }

    protected override void OnEnter()
    {
      base.OnEnter();
      if (player.smoothCamera != null)
      {
        player.smoothCamera.StopFollowing();
      }

      // A gravity scale of 0.2 with linear drag of 10 turns the fall into a slow drift.
      player.physic.SetGravityScale(0.2f);
      player.physic.SetLinearDrag(10f);
      player.animationManager.SetBool(AnimationType.GameOver_Lava, true);
      respawnDelay = 3f;

      // The mixer is seeded with the current color so the darkening starts from it.
      this.mixerAmbiantColor.SetTargetColor(player.bodyMaterial.GetColor("_Color"), 0f);
      this.mixerAmbiantColor.SetTargetColor(Color.black, 1.5f);

      player.playerFx.StartBurning();

      AchievementManager.GetInterface().UnlockAchievement(Achievement.ACH_LAVAFOREVER);
    }

    protected override void PlayGameOverRobotAudio()
    {
      audioObj = AudioBridge.PlayFx(AudioRobot.GameOver_RobotVox_Falling_Lava_InFire_Long);
      audioObj2 = AudioBridge.PlayFx(AudioRobot.GameOver_RobotDamage_Burning_03);
    }

    protected override void OnExit()
    {
      base.OnExit();

      player.animationManager.SetBool(AnimationType.GameOver_Lava, false);

      this.mixerAmbiantColor.SetTargetColor(Color.white, 0f);
      this.mixerAmbiantColor.MyUpdate();

      player.playerFx.StopBurning();
    }

    internal override void Update()
    {
      // The mixer is advanced before the base timer, which may end the state during the same call.
      this.mixerAmbiantColor.MyUpdate();
      base.Update();
    }
  }
}
