/*
 * This is the failed-attack state. It disables the tongue and waits one second while the player
 * stays at or left of the gate. It then changes to GoBackToIdle. If the player passes the gate,
 * the change happens on the next Update.
 */
using Synobex;

namespace Synobex
{
	class AIState_WaterSpider_AttackFail : AIState_WaterSpider
	{
		bool delay = false;

		internal AIState_WaterSpider_AttackFail(WaterSpider entity)
		: base(entity, AIStateType_WaterSpider.AttackFailed)
		{
		}

		protected override void OnEnter()
		{
			delay = true;
			_entity.spiderTongue.enabled = false;
		}

		protected override void OnExit()
		{
		}

		internal override void Update()
		{
			// Delay clears the delay flag after 1 s, which makes this condition false on the
			// following frame.
			if(
				_entity.player.physic.GetPlayerPosition().x <= _entity.playerGate.position.x &&
				delay)
			{
				Delay();
			}
			else
			{
				_entity.fsm.ChangeState(AIStateType_WaterSpider.GoBackToIdle);
			}
		} // Update

		void Delay()
		{
			if(UnityEngine.Time.time - TimeEnteredState > 1f)
			{
				timeStarted = UnityEngine.Time.time;
				delay = false;
			}
		}

	} // class AIState_WaterSpider_AttackFail
}
