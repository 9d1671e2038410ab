using UnityEngine;

namespace Synobex {
	/// <summary>
	/// Holds a movable object by its handle and moves it with the player: toward it is a push, away a
	/// pull. A kinematic box is moved by its own script; a body left to physics takes the player's
	/// speed through the joint. Letting go of pull ends it, unless the object can be pushed without a
	/// grab and the player pushes it; jumping or losing the ground ends it too.
	/// </summary>
	class AIState_Push_Pull : AIState_Player
	{
		/// <summary>
		/// The wheel runs at half its speed while it moves something.
		/// </summary>
		const float pushPullSpeed = .5f;

		MovableObject movable;
		Collider2D handle;

		internal AIState_Push_Pull(EntityPlayer player) : base(player, AIStateType_Player.Push_Pull) {}

		protected override void OnEnter()
		{
			base.OnEnter();
			movable = player.movableObjectJoint.movableObject;
			handle = player.movableObjectScan.handleCollider;
			// Faces the handle, whichever side it was found on, and keeps facing it.
			player.direction.SetFacingRight(movable.transform.position.x > physic.GetPlayerPosition().x, .1f);
			// The joint keeps them apart: the body must not stop against what it holds.
			physic.IgnoreCollision(handle, true);
			player.SetGrounderFBBIK(1);
			player.animationManager.SetBool(AnimationType.Handle_Idle, true);
		}

		protected override void OnExit()
		{
			base.OnExit();
			player.movableObjectJoint.Disconnect();
			physic.IgnoreCollision(handle, false);
			physic.RemoveWheelMotion();
			player.SetGrounderFBBIK(0);
			player.animationManager.SetBool(AnimationType.Handle_Idle, false);
			player.animationManager.SetBool(AnimationType.Handle_Push, false);
			player.animationManager.SetBool(AnimationType.Handle_Pull, false);
		}

		internal override void FixedUpdate()
		{
			if (!player.groundScan.Scan()) {
				fsm.ChangeState(AIStateType_Player.Falling);
				return;
			}
			if (input.HasJumpBeenPressed()) {
				Jump(true);
				fsm.ChangeState(AIStateType_Player.Jump);
				return;
			}

			float axis = input.AxisX;
			bool facingRight = player.direction.IsFacingRight;
			bool push = axis != 0 && axis > 0 == facingRight;
			if (!input.IsPullHeld() && !(movable.playerCanPushWithoutGrab && push)) {
				fsm.ChangeState(AIStateType_Player.Idle);
				return;
			}

			if (movable.movableType == MovableType.KinematicBox) {
				// The box moves itself; the joint brings the player along.
				physic.RemoveWheelMotion();
				if (axis != 0) {
					movable.MoveKinematic(push, facingRight);
				}
			}
			else {
				physic.InputMoveX(pushPullSpeed);
			}
			player.animationManager.SetBool(AnimationType.Handle_Push, push);
			player.animationManager.SetBool(AnimationType.Handle_Pull, axis != 0 && !push);
		}

		internal override void FixedUpdatePost()
		{
			player.movableObjectJoint.Hold();
		}
	}
}
