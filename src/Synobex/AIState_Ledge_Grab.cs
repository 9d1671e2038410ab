/*
 * Pulls the player into a hanging pose on a ledge. On entry it ignores collision with the scanned
 * ledge collider, switches to animation physics, tracks the ledge joint anchor and animates the
 * chest to the ledge's chest anchor, with faster approaches giving a shorter move. Update hands
 * over to Ledge_Idle when both tracks finish, FixedUpdate drops to Jump_Land if the overlap scan
 * hits, and LateUpdate straightens the hand blend over the same duration.
 */
using UnityEngine;

namespace Synobex
{
    internal class AIState_Ledge_Grab : AIState_Player
    {
		private float playertVelocity;
		private float speed;

		private Vector3 targetPosition;
		private float targetAngle;

		internal AIState_Ledge_Grab(EntityPlayer player)
			: base (player, AIStateType_Player.LedgeGrab)
		{
		}
		
		protected override void OnEnter() 
		{
			base.OnEnter();

			player.direction.SetGrabAngle();

			player.ledgeFrontScan.CacheColliderReference();
			physic.IgnoreCollision(player.ledgeFrontScan.cachedCollider, true);

			// speed holds a duration: 0.5 divided by the approach speed, clamped to at least 1.5,
			// so the grab lasts at most about 0.33; e.g. approach speed 5 gives 0.1.
			playertVelocity = physic.Velocity.magnitude;

			if (playertVelocity < 1.5f)
			{
				playertVelocity = 1.5f;
			}

			speed = 0.5f / playertVelocity;

			SetHandToTarget(player.ledgeFrontScan.ledgeArmAnchor);

			player.ResetHandWeight();

			player.animationManager.SetBool(AnimationType.Ledge_Grab, true);

			// Init the body rigidbody and joint to allow it to move with the grabbed object
			SetPhysicForAnimation(true);

			targetPosition = player.ledgeFrontScan.ledgeChestAnchor_Pos;
			// The chest angle target is the anchor's Z rotation minus 90 degrees.
			targetAngle = (player.ledgeFrontScan.ledgeChestAnchor_RotZ - 90f);
			physic.Track(player.ledgeJoint.anchorTransform, true, false, false);
			physic.SetTrackedAnimationFromCurrentPosition(targetPosition, targetAngle);
		}


        protected override void OnExit()
		{
			base.OnExit();

            // On hand-off to Ledge_Idle the animation physics, ignored collision, hand target and
            // track stay in place; Ledge_Idle's exit releases most of them unless it moves on to
            // Ledge_Climb.
            if (NewState != AIStateType_Player.Ledge_Idle)
            {
                SetPhysicForAnimation(false);

                player.SetHandTarget_Direct(0);
                player.StopHandTargetAnimation();
                physic.IgnoreCollision(player.ledgeFrontScan.cachedCollider, false);
                physic.RemoveTrack();
            }

            player.animationManager.SetBool(AnimationType.Ledge_Grab, false);
        }


		internal override void Update()
		{
			float percentDone = GetPercent(speed);
			
			bool positionDone = physic.UpdateTrackedAnimationPosition(percentDone);
			bool rotationDone = physic.UpdateTrackedAnimationRotation(percentDone);

			if (positionDone && rotationDone)
			{
				fsm.ChangeState(AIStateType_Player.Ledge_Idle);
				return;
			}
        }

        internal override void FixedUpdate()
        {
            base.FixedUpdate();

			if (player.playerScanOverlap.Scan())
            {
                fsm.ChangeState(AIStateType_Player.Jump_Land);
                return;
            }
		}


		internal override void LateUpdate()
		{
			// Update the hand target blend amount to straighten it up a bit as the body rotates up
			float ratioDone = (Time.time - TimeEnteredState) / speed;
			
			if (ratioDone >= 1)
			{
				player.SetHandTarget_Direct(1);
			}
			else
			{
				player.SetHandTarget_Direct(ratioDone);
			}

			SetHandToTarget(player.ledgeJoint.anchorTransform.position);
		}

	}
}
