/*
 * Surprised game over: like the panic state it freezes motion and rotation and plays no voice, but
 * it shows the surprised pose for the side the robot faces. Exit clears both pose flags, since
 * either one may be set.
 */
namespace Synobex
{
  using UnityEngine;

  internal class AIState_GameOver_Surprised : AIState_GameOver
  {
    internal AIState_GameOver_Surprised(EntityPlayer player) : base(player, AIStateType_Player.GameOver_Surprised)
    {

    }

    protected override void OnEnter()
    {
      base.OnEnter();

      physic.StopAllMotion();
      physic.FixRotation(true);
      physic.SetVelocityWheel(Vector2.zero);

      if (player.direction.IsFacingRight)
      {
        player.animationManager.SetBool(AnimationType.Robot_Surprised, true);
      }
      else
      {
        player.animationManager.SetBool(AnimationType.Robot_Surprised_Left, true);
      }

      if (PassedObj == null)
      {
        return;
      }

      // A boxed float above 1.5 sets the delay, e.g. 3 gives 3 s; a value of 1.5 or less keeps the
      // 1.4 default.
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

      player.animationManager.SetBool(AnimationType.Robot_Surprised, false);
      player.animationManager.SetBool(AnimationType.Robot_Surprised_Left, false);
    }
  }
}
