using UnityEngine;

namespace Synobex {
	/// <summary>
	/// Death by landing after too long a fall: the robot breaks apart with the speed it hit the
	/// ground at.
	/// </summary>
	internal class AIState_GameOver_Fall : AIState_GameOver
	{
		internal AIState_GameOver_Fall(EntityPlayer player) : base(player, AIStateType_Player.GameOver_Fall) {}

		protected override void OnEnter()
		{
			base.OnEnter();
			Vector2 impact = player.velocityTracker.GetVelocity();
			RemovePhysics();
			player.bodyParts.Disassemble(impact);
		}

		protected override void OnExit()
		{
			base.OnExit();
			physic.ResetColliders();
			physic.DisableGravity(false);
		}
	}
}
