/*
 * Lighthouse strike game over: physics are removed, the strike animation plays for 2.5 s, the body
 * color blends to a red tint, an achievement unlocks, and the strike sound plays alongside the
 * long in-fire voice. The mixer is advanced in each Update before the base timer, and exit clears
 * the animation and applies white at once.
 */
namespace Synobex
{
  using PrisaRia;
  using UnityEngine;

  internal class AIState_GameOver_Lighthouse : AIState_GameOver
  {
    private ColorMixerShader mixerAmbiantColor;
    private readonly Color mixColor = new Color(0.79f, 0.2f, 0.165f, 1f);

    internal AIState_GameOver_Lighthouse(EntityPlayer player) : base(player, AIStateType_Player.GameOver_Lighthouse)
    {
      this.mixerAmbiantColor = new ColorMixerShader(player.bodyMaterial, "_Color");
    }

    protected override void OnEnter()
    {
      base.OnEnter();

      RemovePhysics();

      player.animationManager.SetBool(AnimationType.GameOver_Lighthouse, true);
      respawnDelay = 2.5f;

      this.mixerAmbiantColor.SetTargetColor(player.bodyMaterial.GetColor("_Color"), 0f);
      this.mixerAmbiantColor.SetTargetColor(mixColor, 1.5f);

      AchievementManager.GetInterface().UnlockAchievement(Achievement.ACH_LIGHTNINGFROMABOVE);

      // The strike sound's handle is not stored, so it is not faded on exit.
      AudioBridge.PlayFx(AudioEnvironment.TRAP_Lighthouse_Strike_01);
    }

    protected override void PlayGameOverRobotAudio()
    {
      audioObj = AudioBridge.PlayFx(AudioRobot.GameOver_RobotVox_Falling_Lava_InFire_Long);
    }

    protected override void OnExit()
    {
      base.OnExit();
      player.animationManager.SetBool(AnimationType.GameOver_Lighthouse, false);

      this.mixerAmbiantColor.SetTargetColor(Color.white, 0f);
      this.mixerAmbiantColor.MyUpdate();
    }

    internal override void Update()
    {
      this.mixerAmbiantColor.MyUpdate();
      base.Update();
    }
  }
}
