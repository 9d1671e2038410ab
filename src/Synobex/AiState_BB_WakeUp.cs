/*
 * WakeUp state for BabyBat. It holds the WakeUp animation flag while active and moves the owner's
 * machine to Fly after two seconds.
 */
using UnityEngine;

namespace Synobex {
internal class AIState_BB_WakeUp : AIState_BabyBat {
	internal AIState_BB_WakeUp(BabyBat owner) : base(owner, AIStateType_BabyBat.WakeUp) {
	}

	protected override void OnEnter() {
		Owner.animationManager.SetBool(AIStateType_BabyBat.WakeUp, true);
	}

	protected override void OnExit() {
		Owner.animationManager.SetBool(AIStateType_BabyBat.WakeUp, false);
	}

	internal override void Update() {
		base.Update();

		// Seconds spent in this state; once past 2.0 the state ends.
		float actualTime = Time.time - TimeEnteredState;

		if (actualTime > 2.0f) {
			Owner.fsm.ChangeState(AIStateType_BabyBat.Fly);
			return;
		}
	}
}
}
