/*
 * Mud flats game over: physics are removed, the mud flats animation plays for 3 s with the long
 * in-fire voice, and its flag is cleared on exit.
 */
namespace Synobex
{
  using UnityEngine;

  internal class AIState_MudFlats : AIState_GameOver
  {
    internal AIState_MudFlats(EntityPlayer player) : base(player, AIStateType_Player.GameOver_MudFlats)
    {

    }

    protected override void OnEnter()
    {
      base.OnEnter();

      RemovePhysics();
      player.animationManager.SetBool(AnimationType.Robot_GameOver_MudFlats, true);
      respawnDelay = 3f;
    }

    protected override void PlayGameOverRobotAudio()
    {
      audioObj = AudioBridge.PlayFx(AudioRobot.GameOver_RobotVox_Falling_Lava_InFire_Long);
    }

    protected override void OnExit()
    {
      base.OnExit();

      player.animationManager.SetBool(AnimationType.Robot_GameOver_MudFlats, false);
    }
  }
}
