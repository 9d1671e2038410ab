/*
 * Bomb game over: gravity and motion stop, and the bomb animation and effect play. A spark sound
 * is kept in audioObj2, so the base fades it on exit along with the long in-fire voice.
 */
namespace Synobex
{
  internal class AIState_GameOver_Bomb : AIState_GameOver
  {
    internal AIState_GameOver_Bomb(EntityPlayer player) : base(player, AIStateType_Player.GameOver_Bomb)
    {

    }

    protected override void OnEnter()
    {
      base.OnEnter();

      physic.DisableGravity(true);
      physic.StopAllMotion();

      player.animationManager.SetBool(AnimationType.GameOver_Bomb, true);
      // The 3 here is overwritten a few lines below; 2.6 is the delay that takes effect.
      respawnDelay = 3f;
      player.playerFx.StartBomb();

      // Timing for FX
      this.respawnDelay = 2.6f - 0f;
      
      this.audioObj2 = AudioBridge.PlayFx(AudioRobot.M07_HoloGramm_Sparks_Shorts);
    }

    protected override void PlayGameOverRobotAudio()
    {
      audioObj = AudioBridge.PlayFx(AudioRobot.GameOver_RobotVox_Falling_Lava_InFire_Long);
    }

    protected override void OnExit()
    {
      base.OnExit();

      player.animationManager.SetBool(AnimationType.GameOver_Bomb, false);
      player.playerFx.StopBomb();
    }
  }
}
