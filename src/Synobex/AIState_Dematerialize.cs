/*
 * Dematerialize game over: physics are removed and the dematerialize animation and effect run
 * until the base timer ends the state, and both are stopped on exit; the robot voice is swapped
 * for the long in-fire line.
 */
namespace Synobex
{
  internal class AIState_Dematerialize : AIState_GameOver
  {
    internal AIState_Dematerialize(EntityPlayer player) : base(player, AIStateType_Player.GameOver_Mega_Dematerialize)
    {

    }

    protected override void OnEnter()
    {
      base.OnEnter();

      RemovePhysics();
      player.animationManager.SetBool(AnimationType.GameOver_Dematerialize, true);
      // This is set after base.OnEnter, which resets the delay to 1.4, so the 3 s takes effect.
      respawnDelay = 3f;
      player.playerFx.StartDematerialize();
    }

    protected override void PlayGameOverRobotAudio()
    {
      audioObj = AudioBridge.PlayFx(AudioRobot.GameOver_RobotVox_Falling_Lava_InFire_Long);
    }

    protected override void OnExit()
    {
      base.OnExit();

      player.animationManager.SetBool(AnimationType.GameOver_Dematerialize, false);
      player.playerFx.StopDematerialize();
    }

    internal override void Update()
    {
      base.Update();
    }


  }
}
