namespace Synobex
{
  /// <summary>
  /// Eaten by a deep-sea fish: the robot is gone from sight and from the world until respawn.
  /// </summary>
  internal class AIState_DeathByFish : AIState_GameOver
  {
    internal AIState_DeathByFish(EntityPlayer player) : base(player, AIStateType_Player.DeathByFish)
    {
    }

    protected override void OnEnter()
    {
      base.OnEnter();

      RemovePhysics();
      // The respawn shows the renderers again.
      player.ShowRenderers(false);
    }
  }
}
