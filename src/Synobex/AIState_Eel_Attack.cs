/*
 * Entering sets the Eel's attack animator flag and puts the player into GrabbedByEel with the
 * Eel's collider. Exiting clears the flag.
 */
using UnityEngine;
using Synobex;

namespace Synobex {
internal class AIState_Eel_Attack : AIState_Eel {
	internal AIState_Eel_Attack(Eel entity) : base(entity, AIStateType_Eel.Attack) {
	}

	protected override void OnEnter() {
		base.OnEnter();
		animator.SetBool(_entity.animAttack, true);
		_entity.player.ChangeState(AIStateType_Player.GrabbedByEel, _entity.myCollider);
	}

	protected override void OnExit() {
		animator.SetBool(_entity.animAttack, false);
	}

	internal override void Update() {
	}
}
}
