/*
 * Die state for BabyBat. It sets the Die flag on the owner's animationManager on enter and clears
 * it on exit.
 */
using UnityEngine;

namespace Synobex {
internal class AIState_BB_Die : AIState_BabyBat {
	internal AIState_BB_Die(BabyBat owner) : base(owner, AIStateType_BabyBat.Die) {
	}

	protected override void OnEnter() {
		Owner.animationManager.SetBool(AIStateType_BabyBat.Die, true);
	}

	protected override void OnExit() {
		Owner.animationManager.SetBool(AIStateType_BabyBat.Die, false);
	}

	internal override void Update() {
		base.Update();
	}
}
}
