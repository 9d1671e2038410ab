/*
 * Endless fall: the camera stops following and the player's colliders are disabled so nothing
 * stops the body, and OnExit restores them.
 */
namespace Synobex
{
  using UnityEngine;

  internal class AIState_FreeFall_Forever : AIState_GameOver
  {
    internal AIState_FreeFall_Forever(EntityPlayer player) : base(player, AIStateType_Player.GameOver_FreeFall_Forever)
    {

    }

    protected override void OnEnter()
    {
      base.OnEnter();

      if (player.smoothCamera != null)
      {
        player.smoothCamera.StopFollowing();
      }

      physic.DisableColliders();
    }

    protected override void OnExit()
    {
      base.OnExit();
      physic.ResetColliders();
    }
  }
}
