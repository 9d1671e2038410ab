namespace Synobex
{
  using UnityEngine;

  /// <summary>
  /// Stabbed by the water spider: the robot hangs on its pin and goes where the pin goes.
  /// </summary>
  internal class AIState_PinnedInWater : AIState_GameOver
  {
    internal AIState_PinnedInWater(EntityPlayer player) : base(player, AIStateType_Player.PinnedInWater)
    {
    }

    protected override void OnEnter()
    {
      base.OnEnter();

      // The spider swallows 0.65 s in and is back in Idle 3.5 s in.
      respawnDelay = 3.5f;
      // PassedObj must be the spider's pin collider.
      Collider2D pin = (Collider2D)PassedObj;

      RemovePhysics();
      player.bodyParts.Pin(pin);
    }

    internal override void FixedUpdate()
    {
      base.FixedUpdate();
      player.bodyParts.UpdatePinPosition();
    }
  }
}
