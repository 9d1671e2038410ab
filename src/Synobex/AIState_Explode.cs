/*
 * Explosion game over: plays the blast sound, removes physics and explodes the body parts after a
 * delay.
 */
namespace Synobex
{
  using UnityEngine;

  internal class AIState_Explode : AIState_GameOver
  {
    internal AIState_Explode(EntityPlayer player) : base(player, AIStateType_Player.GameOver_Explosion)
    {

    }

    protected override void OnEnter()
    {
      base.OnEnter();

      AudioBridge.PlayFx(AudioRobot.GameOver_RobotExplosion);

      RemovePhysics();

      float delay = 1f;

      // PassedObj, when given, must be a boxed float; zero falls back to the default of 1.
      if (PassedObj != null)
      {
        delay = (float)PassedObj;
        if (delay == 0)
        {
          delay = 1f;
        }
      }

      player.bodyParts.Explode(delay);
    }
  }
}
