/*
 * This is the return state. It plays the attack-to-idle animation and disables the tongue, then
 * moves the spider root back toward rest on each Update. It changes to Idle once MoveBackToRest
 * returns true, and clears the animator flag on exit.
 */
using Synobex;

namespace Synobex
{
	class AIState_WaterSpider_GoBackToIdle : AIState_WaterSpider
	{
		internal AIState_WaterSpider_GoBackToIdle(WaterSpider entity)
		: base(entity, AIStateType_WaterSpider.GoBackToIdle)
		{
		}

		protected override void OnEnter()
		{
			animator.SetBool(_entity.animAttackToIdle, true);
			timeStarted = UnityEngine.Time.time;
			SetObjectToMove(_entity.spiderRoot);
			_entity.spiderTongue.enabled = false;
		}

		protected override void OnExit()
		{
			animator.SetBool(_entity.animAttackToIdle, false);
		}

		internal override void Update()
		{
			if(MoveBackToRest())
			{
				_entity.fsm.ChangeState(AIStateType_WaterSpider.Idle);
			}
		}

	} // class AIState_WaterSpider_GoBackToIdle
}
