/*
 * Plays a lever pull. Entering activates the lever, faces the lever's direction, switches to
 * animation physics and slides the player over 0.3 to the lever's alignment point, with its height
 * taken from the ground under the chest. The state lasts as long as the lever's animation clip,
 * then returns to Idle.
 */
using UnityEngine;

namespace Synobex
{
    internal class AIState_Lever_Pull : AIState_Player
    {
		Vector3 targetPosition;
		float targetAngle;
		bool animDone;
		float stateEndsAt;

		internal AIState_Lever_Pull(EntityPlayer player)
			: base (player, AIStateType_Player.LeverPull)
		{
		}
		
		protected override void OnEnter() 
		{
			base.OnEnter();


			Trigger_Lever lever = player.leverScan.leverCollider.GetComponent<Trigger_Lever>();
			lever.ActivateLever();

			// The state ends one lever clip length after entry.
			var l = lever.leverAnim.clip.length;
			stateEndsAt = Time.time + l;

			//  Face in correct direction
			player.direction.SetFacingRight(lever.isFacingRight, 0.1f);

			player.direction.SetGrabAngle();

			// Play correct anim
			if (player.direction.IsFacingRight)
			{
				player.animationManager.SetBool(AnimationType.Lever_Pull, true);
			}
			else
			{
				player.animationManager.SetBool(AnimationType.Lever_Pull_Left, true);
			}

			// Go ghost mode
			SetPhysicForAnimation(true);


			targetPosition = lever.alignAt.position;

			// Use the player's chest to see what is the ground
			Vector3 handPos = player.physic.GetChestPosition();
			Vector3 ground = player.physic.GetHighestGroundFrom(handPos );
			ground = physic.RefineHighestGround(ground, false); 

			// Update player's height based on Y position of ground.
			float newPlayerHeight = ground.y + 0.5522995f;

			// Alert if lever not aligned
			float diff = newPlayerHeight - targetPosition.y; 
			// A mismatch over 0.01 only logs a corrected local Y; e.g. a lever at local Y 1.0 with
			// a diff of 0.05 logs 1.0500.
			if (Mathf.Abs(diff) > 0.01f)
			{
				float newY = lever.transform.localPosition.y + diff;
				Logger.Info("LEVER NOT ALIGNE WITH GROUND! Change its local Y value to:" + newY.ToString("F4"));
			}

			// Update lever's target position to conform to world's ground level
			targetPosition.y = newPlayerHeight;

			targetAngle = lever.alignAt.eulerAngles.z;

			// Centre self on the lever
			physic.Track(lever.alignAt, true, false, false);
			physic.SetTrackedAnimationFromCurrentPosition(targetPosition, targetAngle);	

			animDone = false;

		}





        protected override void OnExit()
		{
			base.OnExit();

			// CLEANUP
			SetPhysicForAnimation(false);
			physic.RemoveTrack();
			player.animationManager.SetBool(AnimationType.Lever_Pull, false);
	        player.animationManager.SetBool(AnimationType.Lever_Pull_Left, false);
		}


		internal override void Update()
		{
			// The clip-length timeout is checked first, so it ends the state even if the slide has
			// not finished.
			if (Time.time > stateEndsAt)
			{
				fsm.ChangeState(AIStateType_Player.Idle);
				return;
			}

			if (!animDone)
			{
				float animationLength = 0.3f;
				// Progress comes straight from TimeEnteredState; only position is updated here, so
				// the slide finishes on position alone.
				float percentDone = (Time.time - TimeEnteredState) / animationLength;
				
				bool positionDone = physic.UpdateTrackedAnimationPosition(percentDone);

				if (positionDone)
				{
					animDone = true;
				}
			}
		}

        internal override void FixedUpdate()
        {
            base.FixedUpdate();
		}

		/// <summary>
		/// Left empty without calling base, so no base late-update work runs during the pull.
		/// </summary>
		internal override void LateUpdate()
		{
		}
	}
}
