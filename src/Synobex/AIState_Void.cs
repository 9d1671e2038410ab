using UnityEngine;

namespace Synobex {
	/// <summary>
	/// The respawn after a death: the world is reset to the last checkpoint, the player is put back
	/// at its spawn point whole, the camera follows again, the screen fades in, and play goes on in
	/// Idle.
	/// </summary>
	class AIState_Void : AIState_Player
	{
		const float fadeInDuration = .3f;

		internal AIState_Void(EntityPlayer player) : base(player, AIStateType_Player.Void) {}

		protected override void OnEnter()
		{
			base.OnEnter();
			ResetManager.Instance.ResetAll();
			CheckPointId spawnPoint = player.GetSpawnPoint();
			if (spawnPoint != null) {
				ResetManager.Instance.ResetCheckPoint(spawnPoint);
			}
			player.MoveToSpawnPoint();
			SmoothCamera2DXtremeLiteRad camera = player.smoothCamera as SmoothCamera2DXtremeLiteRad;
			if (camera) {
				camera.StartFollowing();
			}
			if (FaderInOut.Instance) {
				FaderInOut.Instance.FadeIn(fadeInDuration);
			}
			fsm.ChangeState(AIStateType_Player.Idle);
		}
	}
}
