/*
 * Pin game over: the animator is frozen at speed 0, physics are removed, and the body is pinned to
 * the passed collider, with the pin refreshed every physics step for 3 s; exit restores animator
 * speed 1.
 */
namespace Synobex
{
  using UnityEngine;

  internal class AIState_Pin : AIState_GameOver
  {
    internal AIState_Pin(EntityPlayer player) : base(player, AIStateType_Player.GameOver_Pin)
    {
    }

    protected override void OnEnter()
    {
      base.OnEnter();

      player.animationManager.SetAnimatorSpeed(0f);

      respawnDelay = 3f;
      Collider2D col = (Collider2D)PassedObj;

      RemovePhysics();
      player.bodyParts.Pin(col);
    }

    protected override void OnExit()
    {
      base.OnExit();

      player.animationManager.SetAnimatorSpeed(1f);
    }

    internal override void FixedUpdate()
    {
      base.FixedUpdate();
      player.bodyParts.UpdatePinPosition();
    }
  }
}
