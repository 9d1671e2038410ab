namespace Synobex
{
  /// <summary>
  /// Bounced by a creature for the seconds passed in PassedObj: held like a hurt robot, and carried
  /// where the creature puts the wheel.
  /// </summary>
  internal class AIState_BounceLow : AIState_Hurt
  {
    internal AIState_BounceLow(EntityPlayer player) : base(player, AIStateType_Player.BounceLow)
    {
    }
  }
}
