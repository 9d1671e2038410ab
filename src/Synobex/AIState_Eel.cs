/*
 * Base for Eel states. It keeps the owning Eel and caches its animator; enter and exit do nothing.
 */
using UnityEngine;
using Synobex;

namespace Synobex {
internal class AIState_Eel : AIState<AIStateType_Eel> {
	protected readonly Eel _entity;
	protected readonly Animator animator;

	protected AIState_Eel(Eel entity, AIStateType_Eel stateType) : base(stateType) {
		_entity = entity;
		animator = _entity.animator;
	}

	protected override void OnEnter() {
	}

	protected override void OnExit() {
	}
}
}
