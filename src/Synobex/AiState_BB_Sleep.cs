/*
 * Sleep state for BabyBat. It sets the Sleep flag on the owner's animationManager on enter and
 * clears it on exit.
 */
using UnityEngine;

namespace Synobex {
internal class AIState_BB_Sleep : AIState_BabyBat {
	internal AIState_BB_Sleep(BabyBat owner) : base(owner, AIStateType_BabyBat.Sleep) {
	}

	protected override void OnEnter() {
		Owner.animationManager.SetBool(AIStateType_BabyBat.Sleep, true);
	}

	protected override void OnExit() {
		Owner.animationManager.SetBool(AIStateType_BabyBat.Sleep, false);
	}

	internal override void Update() {
		base.Update();
	}
}
}
