/*
 * Runs the BeetleRock creature as a three-state machine (Idle, Attack, MoveOnPath) that InitStates
 * builds during OnInit, and Update ticks it once per frame. Three triggers push it between states:
 * the path detector starts a walk, but only from Idle. The attack detector starts an attack unless
 * the player is entering a liana or plane rails. The body detector starts an attack in body mode
 * unless one is already running. MyReset returns the machine to Idle.
 */
using UnityEngine;
using Synobex;

public class BeetleRock : ResetMe_CheckPoint {
	public Animation animPath;
	public Animation animBeetle;
	public Transform moveMe;
	public Transform beetleCenter;
	public Trigger detectorPath;
	public Trigger detectorAttack;
	public Trigger detectorBody;
	internal EntityPlayer player;
	internal FsmEntity<AIStateType_BeetleRock> fsm;
	internal AIState_BeetleRock_MoveOnPath stateMoveOnPath;

	public override void OnInit() {
		GameObject playerGo = GoRegistry.Find(RegisterUniqueTag.Player);
		player = playerGo.GetComponent<EntityPlayer>();

		detectorPath.TriggerEnter += PathTrigger;
		detectorAttack.TriggerEnter += AttackTrigger;
		detectorBody.TriggerEnter += AttackTriggerBody;

		InitStates();

		base.OnInit();
	}

	private void InitStates() {
		fsm = new FsmEntity<AIStateType_BeetleRock>();
		fsm.AddState(new AIState_BeetleRock_Idle(this));
		fsm.AddState(new AIState_BeetleRock_Attack(this));
		// Kept in a field as well as registered, so its isMovingForward and isMovingBack flags can
		// be read directly.
		stateMoveOnPath = new AIState_BeetleRock_MoveOnPath(this);
		fsm.AddState(stateMoveOnPath);

		fsm.emptyState = AIStateType_BeetleRock.Idle;
		fsm.SetInitialState(AIStateType_BeetleRock.Idle);
	}

	public override void MyReset() {
		base.MyReset();
		fsm.ChangeState(AIStateType_BeetleRock.Idle);
	}

	private void Update() {
		fsm.Update();
	}

	private void AttackTriggerBody() {
		if (fsm.GetCurrentState().ID == AIStateType_BeetleRock.Attack) {
			return;
		}

		// The extra argument gives the Attack state a passed object, so it takes the body-collider
		// branch: no lunge, just the munch sound.
		fsm.ChangeState(AIStateType_BeetleRock.Attack, 1);
	}

	private void AttackTrigger() {
		AIState_Player aiState = player.GetCurrentState();
		if(aiState.ID == AIStateType_Player.EnteringLiana
		|| aiState.ID == AIStateType_Player.EnteringPlaneRails) {
			return;
		}

		fsm.ChangeState(AIStateType_BeetleRock.Attack);
	}

	private void PathTrigger() {
		if (fsm.GetCurrentState().ID == AIStateType_BeetleRock.Idle) {
			fsm.ChangeState(AIStateType_BeetleRock.MoveOnPath);
		}
	}

	/// <summary>
	/// The only case that counts as facing right is an x scale of exactly -1. MoveOnPath sets that
	/// when walking back, and Idle resets it to 1.
	/// </summary>
	internal bool IsFacingRight() {
		if (beetleCenter.localScale.x == -1) {
			return true;
		}

		return false;
	}
}
