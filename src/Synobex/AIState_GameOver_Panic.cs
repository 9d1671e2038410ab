/*
 * Panic game over: motion stops with rotation locked and the helpless animation plays, with no
 * robot voice.
 */
namespace Synobex
{
  using UnityEngine;

  internal class AIState_GameOver_Panic : AIState_GameOver
  {
    internal AIState_GameOver_Panic(EntityPlayer player) : base(player, AIStateType_Player.GameOver_Panic)
    {

    }

    protected override void OnEnter()
    {
      base.OnEnter();

      physic.StopAllMotion();
      physic.FixRotation(true);
      physic.SetVelocityWheel(Vector2.zero);

      player.animationManager.SetBool(AnimationType.Helpless, true);

      if (PassedObj == null)
      {
        return;
      }

      // PassedObj must be a boxed float. Only values above 1.5 replace the 1.4 default, so 1.0
      // keeps 1.4 and 4 gives 4.
      float customTime = (float)PassedObj;
      if (customTime > 1.5f)
        this.respawnDelay = customTime;
    }

    protected override void PlayGameOverRobotAudio()
    {
    }

    protected override void OnExit()
    {
      base.OnExit();

      player.animationManager.SetBool(AnimationType.Helpless, false);
    }
  }
}
