using UnityEngine;

namespace Synobex {
	/// <summary>
	/// The player's animator, driven by the states through one bool per animation.
	/// </summary>
	internal class PlayerAnimationManager
	{
		readonly Animator animator;

		internal PlayerAnimationManager(Animator animator)
		{
			this.animator = animator;
		}

		internal void SetBool(AnimationType animation, bool value)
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
