namespace Synobex
{
	/// <summary>
	/// The player set aside while the game is left for the main menu: it does nothing until play
	/// starts it again (FirstInitFromMainMenu).
	/// </summary>
	class AIState_Empty : AIState_Player
	{
		internal AIState_Empty(EntityPlayer player) : base(player, AIStateType_Player.Empty) {}
	}
}
