/*
 * Default game over: physics are removed and the robot goes limp as a ragdoll until the base timer
 * ends the state.
 */
namespace Synobex
{
  using UnityEngine;

  internal class AIState_Ragdoll : AIState_GameOver
  {
    internal AIState_Ragdoll(EntityPlayer player) : base(player, AIStateType_Player.GameOver_Ragdoll)
    {
    }

    protected override void OnEnter()
    {
      base.OnEnter();

      RemovePhysics();
      player.bodyParts.Ragdoll();
    }
  }
}
