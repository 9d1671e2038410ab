using UnityEngine;

namespace Synobex {
	/// <summary>
	/// An animator driven by the states through one bool per animation: the player's (AnimationType)
	/// and the baby bat's (AIStateType_BabyBat).
	/// </summary>
	internal class PlayerAnimationManager
	{
		readonly Animator animator;

		internal PlayerAnimationManager(Animator animator)
		{
			this.animator = animator;
		}

		internal void SetBool(System.Enum animation, bool value)
		{
			animator.SetBool(animation.ToString(), value);
		}

		internal void SetAnimatorSpeed(float speed)
		{
			animator.speed = speed;
		}

		internal bool IsInTransition()
		{
			return animator.IsInTransition(0);
		}
	}
}
