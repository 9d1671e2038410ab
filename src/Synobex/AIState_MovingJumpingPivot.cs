using UnityEngine;

namespace Synobex {
	/// <summary>
	/// Pinned to the pivot Transform passed in PassedObj: the chest is put on it and goes, and
	/// turns, with it. The body is kinematic and gravity is off for the whole state.
	/// </summary>
	class AIState_MovingJumpingPivot : AIState_Player
	{
		internal AIState_MovingJumpingPivot(EntityPlayer player) : base(player, AIStateType_Player.MovingJumpingPivot) {}

		protected override void OnEnter()
		{
			base.OnEnter();
			// PassedObj must be a Transform.
			Transform pivot = (Transform)PassedObj;
			SetPhysicForAnimation(true);
			physic.StopAllMotion();
			physic.DisableGravity(true);
			physic.MoveChestRigidBody(pivot.position);
			physic.Track(pivot, true, true, false);
			player.animationManager.SetBool(AnimationType.Helpless, true);
		}

		protected override void OnExit()
		{
			base.OnExit();
			SetPhysicForAnimation(false);
			physic.DisableGravity(false);
			physic.RemoveTrack();
			player.animationManager.SetBool(AnimationType.Helpless, false);
		}
	}
}
