/*
 * Base for BabyBat states. It stores the owning BabyBat; enter and exit do nothing.
 */
using UnityEngine;

namespace Synobex {
internal class AIState_BabyBat : AIState<AIStateType_BabyBat> {
	protected readonly BabyBat Owner;

	protected AIState_BabyBat(BabyBat owner, AIStateType_BabyBat stateType) : base(stateType) {
		Owner = owner;
	}

	protected override void OnEnter() {
	}

	protected override void OnExit() {
	}
}
}
