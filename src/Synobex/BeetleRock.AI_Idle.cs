/*
 * Idle state. It plays Idle on both animations and restores moveMe's fixed rest position,
 * beetleCenter's unflipped scale and its 10-degree tilt. This undoes the flip and -10 tilt that
 * MoveOnPath applies when walking back.
 */
using UnityEngine;
using Synobex;

namespace Synobex {
internal class AIState_BeetleRock_Idle : AIState_BeetleRock {
	internal AIState_BeetleRock_Idle(BeetleRock entity) : base(entity, AIStateType_BeetleRock.Idle) {
	}

	protected override void OnEnter() {
		base.OnEnter();

		HelperAnimation.PlayAnim(_entity.animBeetle, 1.0f, "Idle");
		HelperAnimation.PlayAnim(_entity.animPath, 1.0f, "Idle");
		_entity.moveMe.localPosition = new Vector3(-0.821f, 0.627f, -0.45f);
		_entity.beetleCenter.localScale = new Vector3(1, 1, 1);
		_entity.beetleCenter.localEulerAngles = new Vector3(0, 0, 10.0f);
	}

	protected override void OnExit() {
	}

	internal override void Update() {
	}
}
}
