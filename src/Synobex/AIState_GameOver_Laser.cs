/*
 * Laser game over: the camera stops following, the robot freezes with gravity off, and the laser
 * animation and effect play for 2.5 s while the body color blends to laser red and an achievement
 * unlocks. On exit the animation and effect stop and the color snaps back to white.
 */
namespace Synobex
{
  using PrisaRia;
  using UnityEngine;

  internal class AIState_GameOver_Laser : AIState_GameOver
  {
    private ColorMixerShader mixerAmbiantColor;
    private readonly Color laserColor = new Color(0.91764706f, 0.25490198f, 0.21176471f);

    internal AIState_GameOver_Laser(EntityPlayer player) : base(player, AIStateType_Player.GameOver_Laser)
    {
      this.mixerAmbiantColor = new ColorMixerShader(player.bodyMaterial, "_Color");
    }

    protected override void OnEnter()
    {
      base.OnEnter();

      if(player.smoothCamera != null)
      {
        player.smoothCamera.StopFollowing();
      }
      
      physic.DisableGravity(true);
      physic.StopAllMotion();

      player.animationManager.SetBool(AnimationType.GameOver_Laser, true);
      respawnDelay = 2.5f;
      player.playerFx.StartLaser();

      // The mixer is seeded with the current color so the blend to red starts from it.
      this.mixerAmbiantColor.SetTargetColor(player.bodyMaterial.GetColor("_Color"), 0f);
      this.mixerAmbiantColor.SetTargetColor(this.laserColor, 1f);

      // This sound is played without keeping its handle, so the base OnExit does not fade it.
      AudioBridge.PlayFx(AudioRobot.GameOver_RobotVox_LaserFire);

      AchievementManager.GetInterface().UnlockAchievement(Achievement.ACH_LASERDEATH);
    }

    /// <summary>
    /// Left empty so the base default voice does not play; the laser line is started in OnEnter
    /// instead.
    /// </summary>
    protected override void PlayGameOverRobotAudio()
    {

    }

    protected override void OnExit()
    {
      base.OnExit();

      player.animationManager.SetBool(AnimationType.GameOver_Laser, false);
      player.playerFx.StopLaser();

      this.mixerAmbiantColor.SetTargetColor(Color.white, 0f);
      this.mixerAmbiantColor.MyUpdate();
    }

    internal override void Update()
    {
      base.Update();
      this.mixerAmbiantColor.MyUpdate();
    }
  }
}
