/*
 * Fly state for BabyBat. It sets the Fly flag on the owner's animationManager on enter and clears
 * it on exit.
 */
using UnityEngine;

namespace Synobex {
internal class AIState_BB_Fly : AIState_BabyBat {
	internal AIState_BB_Fly(BabyBat owner) : base(owner, AIStateType_BabyBat.Fly) {
	}

	protected override void OnEnter() {
		Owner.animationManager.SetBool(AIStateType_BabyBat.Fly, true);
	}

	protected override void OnExit() {
		Owner.animationManager.SetBool(AIStateType_BabyBat.Fly, false);
	}

	internal override void Update() {
		base.Update();
	}
}
}
