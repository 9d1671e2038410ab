/*
 * Carries the helpless player along a path. OnEnter needs PassedObj to be a Transform: it switches
 * the body to animation-driven physics, stops motion, turns off gravity, tracks that transform,
 * plays a whoosh sound and sets the Helpless animation. OnExit restores physics and gravity,
 * removes the track and clears the animation.
 */
using UnityEngine;

namespace Synobex {
	class AIState_Helpless : AIState_Player
	{
		//-------------------------------------------------------------
		// Internal
		//-------------------------------------------------------------
		internal AIState_Helpless(EntityPlayer player) : base(player, AIStateType_Player.Helpless) {}

		protected override void OnEnter()
		{
			base.OnEnter();
			Transform path = (Transform)PassedObj;
			SetPhysicForAnimation(true);
			physic.StopAllMotion();
			physic.DisableGravity(true);
			physic.Track(path, true, true, false);
			AudioBridge.PlayFx(AudioRobot.Gooped_Whoosh, player.motionWheel.position);
			player.animationManager.SetBool(AnimationType.Helpless, true);
		}

		protected override void OnExit()
		{
			base.OnExit();
			SetPhysicForAnimation(false);
			physic.DisableGravity(false);
			physic.RemoveTrack();
			player.animationManager.SetBool(AnimationType.Helpless, false);
			Logger.Info("HHHHHH");
		}
	}
}
