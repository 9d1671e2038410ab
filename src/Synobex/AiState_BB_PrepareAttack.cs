/*
 * PrepareAttack state for BabyBat. It sets the PrepareAttack flag on the owner's animationManager
 * on enter and clears it on exit.
 */
using UnityEngine;

namespace Synobex {
internal class AIState_BB_PrepareAttack : AIState_BabyBat {
	internal AIState_BB_PrepareAttack(BabyBat owner) : base(owner, AIStateType_BabyBat.PrepareAttack) {
	}

	protected override void OnEnter() {
		Owner.animationManager.SetBool(AIStateType_BabyBat.PrepareAttack, true);
	}

	protected override void OnExit() {
		Owner.animationManager.SetBool(AIStateType_BabyBat.PrepareAttack, false);
	}

	internal override void Update() {
		base.Update();
	}
}
}
