namespace Synobex
{
  using UnityEngine;

  /// <summary>
  /// Caught in the claw: the robot hangs still and helpless until it respawns, after the seconds
  /// passed as a boxed float.
  /// </summary>
  internal class AIState_Grabbed : AIState_GameOver
  {
    internal AIState_Grabbed(EntityPlayer player) : base(player, AIStateType_Player.Grabbed)
    {

    }

    protected override void OnEnter()
    {
      base.OnEnter();

      physic.StopAllMotion();
      physic.DisableGravity(true);
      player.animationManager.SetBool(AnimationType.Helpless, true);

      this.respawnDelay = (float)PassedObj;
    }

    protected override void OnExit()
    {
      base.OnExit();

      player.animationManager.SetBool(AnimationType.Helpless, false);
    }
  }
}
