namespace Synobex {
	/// <summary>
	/// Death by falling out of the world: the camera lets the robot fall on out of sight.
	/// </summary>
	internal class AIState_GameOver_FallThrough : AIState_GameOver
	{
		internal AIState_GameOver_FallThrough(EntityPlayer player) : base(player, AIStateType_Player.GameOver_FallThrough) {}

		protected override void OnEnter()
		{
			base.OnEnter();
			if (player.smoothCamera != null) {
				player.smoothCamera.StopFollowing();
			}
		}
	}
}
