/*
 * Attack state for BabyBat. It sets the Attack flag on the owner's animationManager on enter and
 * clears it on exit.
 */
using UnityEngine;

namespace Synobex {
internal class AIState_BB_Attack : AIState_BabyBat {
	internal AIState_BB_Attack(BabyBat owner) : base(owner, AIStateType_BabyBat.Attack) {
	}

	protected override void OnEnter() {
		Owner.animationManager.SetBool(AIStateType_BabyBat.Attack, true);
	}

	protected override void OnExit() {
		Owner.animationManager.SetBool(AIStateType_BabyBat.Attack, false);
	}

	internal override void Update() {
		base.Update();
	}
}
}
