/*
 * This is the water spider's attack state. The spider dives its root toward the ground below it,
 * tilting toward the player's chest. OnEnter starts the tongue and the attack animation, then sets
 * the dive duration from the starting distance. Update first checks whether the player is pinned,
 * which means success, or has feet in water, which sends the spider back to idle. After a
 * half-second hold, UpdateAnimation interpolates the dive. If the dive ends with no pin, the state
 * changes to AttackFailed.
 */
using Synobex;

namespace Synobex
{
	class AIState_WaterSpider_Attack : AIState_WaterSpider
	{
		/// <summary>
		/// This is divided by the starting distance, so a farther target gives a shorter dive. At
		/// distance 10 the dive takes 0.5 s; at 2.5 it takes 2 s.
		/// </summary>
		const float baseDuration = 5f;
		/// <summary>
		/// The dive stops this far short of the ground point that the downward raycast finds.
		/// </summary>
		const float distanceToHook = 8.5f;

		float duration = 0f;
		/// <summary>
		/// Set on entry so that Update holds the spider still for 0.5 s before the dive begins.
		/// </summary>
		bool delayAttack = false;

		UnityEngine.Transform target;

		internal AIState_WaterSpider_Attack(WaterSpider entity)
		: base(entity, AIStateType_WaterSpider.Attack)
		{
		}

		protected override void OnEnter()
		{
			_entity.spiderTongue.enabled = true;
			animator.SetBool(_entity.animAttack, true);

			delayAttack = true;
			SetTarget(_entity.player.chest);
			SetObjectToMove(_entity.spiderRoot);

			// The distance is taken once on entry, so the duration stays fixed for the whole dive.
			float dist = UnityEngine.Vector3.Distance(moveMe.position, target.position);
			duration = baseDuration / dist;

			// DelayAttack sets this again when the hold ends, so the dive's ratio counts from the
			// end of the hold.
			timeStarted = UnityEngine.Time.time;
			AudioBridge.PlayFx(AudioCreatures.WaterSpiderDive, _entity.spiderRoot.position);
		}

		protected override void OnExit()
		{
			animator.SetBool(_entity.animAttack, false);
		}

		internal override void Update()
		{
			// The pin check runs first, so a pinned player takes priority over the feet-in-water
			// check.
			if(_entity.player.GetCurrentState().ID == AIStateType_Player.PinnedInWater)
			{
				_entity.fsm.ChangeState(AIStateType_WaterSpider.AttackSuccess);
				return;
			}
			if(_entity.player.waterScan.isFeetInWater)
			{
				_entity.fsm.ChangeState(AIStateType_WaterSpider.GoBackToIdle);
				return;
			}

			if(delayAttack)
			{
				DelayAttack();
				return;
			}
			UpdateAnimation();
		}

		void DelayAttack()
		{
			// The time is measured from entry, so the dive starts 0.5 s after entering the state
			// and its ratio starts from zero at that moment.
			if(UnityEngine.Time.time - TimeEnteredState > 0.5f)
			{
				timeStarted = UnityEngine.Time.time;
				delayAttack = false;
			}
		}


		protected void SetTarget(UnityEngine.Transform target)
		{
			this.target = target;
		}

		protected void UpdateAnimation()
		{
			// The ratio goes from 0 when the hold ends to 1 after duration seconds. For example,
			// with duration 0.5 and 0.25 s elapsed, the ratio is 0.5.
			float ratio = (UnityEngine.Time.time - timeStarted) / duration;

			// target the player
			float targetAngle = HelperAngles.GetAngleAtan(target.position, moveMe.position);
			// The tilt is clamped to the range -6.5 to 22; for example, 30 becomes 22 and -10
			// becomes -6.5.
			if(targetAngle < -6.5f)
			{
				// set to the minimum
				targetAngle = -6.5f;
			}
			else if(targetAngle > 22f)
			{
				targetAngle = 22f;
			}

			// Set End Position
			UnityEngine.RaycastHit2D hit = UnityEngine.Physics2D.Raycast(moveMe.position, -moveMe.up, 20f, Globals.layerInt_Blob);
			// This is the distance along -up to the first Blob-layer hit within 20 units of the
			// current position.
			float limitDist = UnityEngine.Vector3.Distance(moveMe.position, hit.point);

			// For example, ground 12 units below gives an end point 3.5 units down, which is 8.5
			// short of the hit.
			UnityEngine.Vector3 endPosition = moveMe.position + (-moveMe.up * (limitDist - distanceToHook));

			// overark to stop it from going through the ground
			float rayToGround = UnityEngine.Vector3.Distance(_entity.pinCollider.transform.position, hit.point);
			// When the pin collider is within 0.1 of the ground hit, the ratio is forced to 1 so
			// that the dive ends this frame.
			if(rayToGround < UnityEngine.Mathf.Abs(0.1f) )
			{
				ratio = 1;
			}

			// Reaching the end without a pin counts as a miss: the spider snaps to the final angle
			// and position, the fail sound plays, and the state changes to AttackFailed.
			if(ratio >= 1)
			{
				moveMe.eulerAngles = new UnityEngine.Vector3(0, 0, targetAngle);
				moveMe.position = endPosition;

				AudioBridge.PlayFx(AudioCreatures.WaterSpiderDiveFail, _entity.pinCollider.transform.position); // sound
				_entity.fsm.ChangeState(AIStateType_WaterSpider.AttackFailed);
			}
			else
			{
				// The end point is recomputed each frame from the current position and a fresh
				// raycast, while the start angle and start position stay fixed.
				float newAngle = UnityEngine.Mathf.LerpAngle(startAngle, targetAngle, ratio);

				moveMe.eulerAngles = new UnityEngine.Vector3(0, 0, newAngle);
				moveMe.position = UnityEngine.Vector3.Lerp(startPosition, endPosition, ratio);
			}
		} // UpdateAnimation

		/// <summary>
		/// This variant aims along the line to a target point instead of straight down, with no
		/// ground-distance check and no fail sound.
		/// </summary>
		protected void UpdateAnimation_OLD()
		{
			float ratio = (UnityEngine.Time.time - timeStarted) / duration;

			// target the player
			float targetAngle = HelperAngles.GetAngleAtan(target.position, moveMe.position);
			
			UnityEngine.Vector3 targetPos;

			// Outside the range -6.5 to 23, the aim switches to the left or right ground target
			// instead of the player.
			if(targetAngle < -6.5) // if in the left zone, overrides player direction
			{
				targetAngle = -6.5f;
				targetPos = _entity.groundTarget_Left.position;
			}
			else if(targetAngle > 23)
			{
				targetAngle = 23f;
				targetPos = _entity.groundTarget_Right.position;
			}
			else
			{
				targetPos = target.position;
			}

	        // set up direction and distance
	        float lineLength = UnityEngine.Vector3.Distance(moveMe.position, targetPos);
	        UnityEngine.Vector3 direction = (targetPos - moveMe.position);

			// set End Position
			UnityEngine.Vector3 endPosition = moveMe.position + (direction.normalized * (lineLength - distanceToHook) );

			UnityEngine.RaycastHit2D hit	= UnityEngine.Physics2D.Raycast(moveMe.position, (endPosition - moveMe.position), 20, Globals.layerInt_Blob);
			UnityEngine.Vector3 hitPoint	= hit.point;			// the point of collision

			// Draws the ray to the hit point in the scene view, where it stays for ten seconds.
			UnityEngine.Debug.DrawLine(moveMe.position, hitPoint, UnityEngine.Color.white, 10f);

			if(ratio >= 1)
			{
				moveMe.eulerAngles = new UnityEngine.Vector3(0, 0, targetAngle);

				moveMe.position = endPosition;
				_entity.fsm.ChangeState(AIStateType_WaterSpider.AttackFailed);
			}
			else
			{
				// default animation
				float newAngle = UnityEngine.Mathf.LerpAngle(startAngle, targetAngle, ratio);

				moveMe.eulerAngles = new UnityEngine.Vector3(0, 0, newAngle);
				moveMe.position = UnityEngine.Vector3.Lerp(startPosition, endPosition, ratio);
			}
		} // UpdateAnimation_OLD
	} // class AIState_WaterSpider_Attack
}
