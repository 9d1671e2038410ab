/*
 * This is the successful-attack state. On entry the player is switched to PinnedInWater on the pin
 * collider, the tongue is enabled, and the spider starts moving back to rest. After 0.65 s the
 * swallow animation and chew sound start. At 3.5 s after entry the state changes to Idle, and
 * OnExit stops the chew sound if it was started.
 */
using Synobex;

namespace Synobex
{
	class AIState_WaterSpider_AttackSuccess : AIState_WaterSpider
	{
		bool delay = false;

		Synobex.AudioSpawn audio_SpiderChew;

		internal AIState_WaterSpider_AttackSuccess(WaterSpider entity)
		: base(entity, AIStateType_WaterSpider.AttackSuccess)
		{
		}

		protected override void OnEnter()
		{
			// Cleared on entry so that OnExit does not stop a sound left from an earlier visit in
			// which the delay never ended.
			audio_SpiderChew = null;
			_entity.player.ChangeState(AIStateType_Player.PinnedInWater, _entity.pinCollider);

			delay = true;
			SetObjectToMove(_entity.spiderRoot);
			timeStarted = UnityEngine.Time.time;
			_entity.spiderTongue.enabled = true;
		}

		protected override void OnExit()
		{
			if(audio_SpiderChew != null)
			{
				audio_SpiderChew.RequestStop();
			}
		}

		internal override void Update()
		{
			// This runs every frame whether or not the delay has ended, and its return value is
			// ignored here.
			MoveBackToRest();

			if(delay)
			{
				Delay();
			}
			else if(UnityEngine.Time.time - TimeEnteredState > 3.5f)
			{
				_entity.fsm.ChangeState(AIStateType_WaterSpider.Idle);
			}
		} // Update

		void Delay()
		{
			if(UnityEngine.Time.time - TimeEnteredState > 0.65f)
			{
				delay = false;
				animator.SetBool(_entity.animSwallow, true);
				audio_SpiderChew = AudioBridge.PlayFx(AudioCreatures.WaterSpiderChew, _entity.spiderRoot.position); // sound
			}
		}

	} // class AIState_WaterSpider_AttackSuccess
}
