using UnityEngine;
using Synobex;

/// <summary>
/// Baby bat: owns its state machine, which starts asleep, and the animator its states raise one
/// flag on each.
/// </summary>
public class BabyBat : MonoBehaviour {
	internal FsmEntity<AIStateType_BabyBat> fsm;
	internal PlayerAnimationManager animationManager;

	private void Awake() {
		animationManager = new PlayerAnimationManager(GetComponent<Animator>());

		fsm = new FsmEntity<AIStateType_BabyBat>();
		fsm.AddState(new AIState_BB_Sleep(this));
		fsm.AddState(new AIState_BB_WakeUp(this));
		fsm.AddState(new AIState_BB_Fly(this));
		fsm.AddState(new AIState_BB_PrepareAttack(this));
		fsm.AddState(new AIState_BB_Attack(this));
		fsm.AddState(new AIState_BB_Die(this));

		fsm.emptyState = AIStateType_BabyBat.None;
		fsm.SetInitialState(AIStateType_BabyBat.Sleep);
	}

	private void Update() {
		fsm.Update();
	}
}
