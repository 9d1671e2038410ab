/*
 * Base for BeetleRock states. It stores the owning BeetleRock; enter and exit do nothing.
 */
using UnityEngine;
using Synobex;

namespace Synobex {
internal class AIState_BeetleRock : AIState<AIStateType_BeetleRock> {
	protected readonly BeetleRock _entity;

	protected AIState_BeetleRock(BeetleRock entity, AIStateType_BeetleRock stateType) : base(stateType) {
		_entity = entity;
	}

	protected override void OnEnter() {
	}

	protected override void OnExit() {
	}
}
}
