/*
 * Game over that removes physics and breaks the robot apart, passing in the velocity it had at
 * that moment.
 */
namespace Synobex
{
  using UnityEngine;

  internal class AIState_Disassemble : AIState_GameOver
  {
    internal AIState_Disassemble(EntityPlayer player) : base(player, AIStateType_Player.GameOver_Disassemble)
    {

    }

    protected override void OnEnter()
    {
      base.OnEnter();

      RemovePhysics();
      player.bodyParts.Disassemble(player.velocityTracker.GetVelocity());
    }
  }
}
