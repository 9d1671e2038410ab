/*
 * Controls a scrapper enemy through a finite state machine keyed by AIStateType_Scrapper, and each
 * state is built with a reference to this component. Trigger events drive the state changes, each
 * guarded by the current state ID. The internal helpers set the scrapper's pose (A, B, C or
 * hidden), the claw collider, the crate position and the checkpoint objects. Checkpoint resets
 * pick the start state and layout: unsolved starts idle at A, stage 1 hidden, stage 2 idle at B,
 * and solved hidden with no checkpoint objects. MyUpdate ticks the machine every frame.
 */
using UnityEngine;

public class ScrapperSequence : ResetGate_CheckPoints
{
	public bool test;
	public Transform crate;
	public Transform cratePosA;
	public Transform cratePosB;
	public GameObject colliderAttackClaw;
	public Transform rootMove;
	public Transform rootFlip;
	public Animation animScrapper;
	public Trigger detectorAttack_A;
	public Trigger detectorAttack_B;
	public Trigger detectorAttack_C;
	public Trigger detectorComeBack;
	public Trigger detectorSwitch_A;
	public Trigger detectorSwitch_B;
	public GameObject[] checkPoints_AfterEscape;
	public GameObject[] checkPoints_BeforeEscape;
	internal EntityPlayer player;
	internal Synobex.FsmEntity<Synobex.AIStateType_Scrapper> fsm;
	readonly Vector3 pos_B = new Vector3 (17.544f, 0.3592f, 0);
	readonly Vector3 pos_B_Angle = new Vector3 (0, 0, -6);
	readonly Vector3 pos_C = new Vector3 (24.773f, 4.649f, 0);
	readonly Vector3 pos_C_Angle = new Vector3 (0, 0, -9.93f);
	readonly Vector3 pos_hidden = new Vector3 (10, 10, 0);
	readonly Vector3 rotation_default = new Vector3 (0, 0, 0);
	readonly Vector3 rotation_flipped = new Vector3 (0, 180, 0);

	protected override void MyAwake ()
	{
		// Test mode works only in the editor, so builds always start from the normal crate layout.
		if (!Application.isEditor)
			test = false;
		
		detectorAttack_A.TriggerEnter += AttackA;
		detectorAttack_B.TriggerEnter += AttackB;
		detectorAttack_C.TriggerEnter += AttackC;
		detectorComeBack.TriggerEnter += ComeBack;
		detectorSwitch_A.TriggerEnter += Switch_A;
		detectorSwitch_B.TriggerEnter += Switch_B;
		detectorSwitch_B.TriggerLeave += Switch_B_Out;

		// The come-back trigger starts inactive, so ComeBack cannot fire until something enables
		// that object.
		HideTriggers ();
		GameObject go = Synobex.GoRegistry.Find (Synobex.RegisterUniqueTag.Player);
		player = go.GetComponent<EntityPlayer> ();
		InitStates ();
	}

	void HideTriggers ()
	{
		detectorComeBack.gameObject.SetActive (false);
	}

	void InitStates ()
	{
		fsm = new Synobex.FsmEntity<Synobex.AIStateType_Scrapper> ();
		fsm.AddState (new Synobex.AIState_Scrapper_A_Attack (this));
		fsm.AddState (new Synobex.AIState_Scrapper_A_Electrocuted (this));
		fsm.AddState (new Synobex.AIState_Scrapper_A_Idle (this));
		fsm.AddState (new Synobex.AIState_Scrapper_B_Attack (this));
		fsm.AddState (new Synobex.AIState_Scrapper_B_Electrocuted (this));
		fsm.AddState (new Synobex.AIState_Scrapper_B_Idle (this));
		fsm.AddState (new Synobex.AIState_Scrapper_B_Shocked (this));
		fsm.AddState (new Synobex.AIState_Scrapper_C_Attack (this));
		fsm.AddState (new Synobex.AIState_Scrapper_Hidden (this));
		fsm.AddState (new Synobex.AIState_Scrapper_B_Land (this));
		// A_Idle also serves as the machine's empty state.
		fsm.emptyState = Synobex.AIStateType_Scrapper.A_Idle;
		fsm.SetInitialState (Synobex.AIStateType_Scrapper.A_Idle);
	}

	protected override void ResetOnOtherCheckpoints_Unsolved ()
	{
		fsm.ChangeState (Synobex.AIStateType_Scrapper.A_Idle);
		SetCheckpoint_BeforeEscape ();
		// In test mode the unsolved reset puts the crate at B instead of A.
		if (test)
			SetCratePosB ();
		else
			SetCratePosA ();
	}

	protected override void ResetOnCheckpoints_Solved ()
	{
		fsm.ChangeState (Synobex.AIStateType_Scrapper.Hidden);
		SetCheckpoint_Solved ();
		SetCratePosB ();
	}

	protected override void ResetOnCheckpoints_Stage1 ()
	{
		fsm.ChangeState (Synobex.AIStateType_Scrapper.Hidden);
		SetCheckpoint_AfterEscape ();
		SetCratePosB ();
	}

	protected override void ResetOnCheckpoints_Stage2 ()
	{
		fsm.ChangeState (Synobex.AIStateType_Scrapper.B_Idle);
		SetCheckpoint_AfterEscape ();
		SetCratePosB ();
	}

	internal void SetColliderClawActive(bool value)
	{
		colliderAttackClaw.SetActive (value);
	}

	internal void ScrapperPosition_A ()
	{
		rootMove.localPosition = Vector3.zero;
		rootMove.localEulerAngles = Vector3.zero;
		// Pose A puts rootMove at its local origin, unrotated, with the default facing.
		rootFlip.localEulerAngles = rotation_default;
	}

	internal void ScrapperPosition_B ()
	{
		rootMove.localPosition = pos_B;
		rootMove.localEulerAngles = pos_B_Angle;
		// Poses B and C turn rootFlip 180 degrees about Y to face the other way, and tilt rootMove
		// by a small negative z angle.
		rootFlip.localEulerAngles = rotation_flipped;
	}

	internal void ScrapperPosition_C ()
	{
		rootMove.localPosition = pos_C;
		rootMove.localEulerAngles = pos_C_Angle;
		rootFlip.localEulerAngles = rotation_flipped;
	}

	internal void HideScrapperUp ()
	{
		// Only the position and the flip are reset here; rootMove keeps whatever rotation it had.
		rootMove.localPosition = pos_hidden;
		rootFlip.localEulerAngles = rotation_default;
	}

	internal void SetCratePosA ()
	{
		crate.position = cratePosA.position;
		crate.rotation = cratePosA.rotation;
	}

	internal void SetCratePosB ()
	{
		crate.position = cratePosB.position;
		crate.rotation = cratePosB.rotation;
	}

	internal void SetCheckpoint_BeforeEscape ()
	{
		// The before-escape and after-escape sets are never active together, and the solved state
		// turns both off.
		SetVisible (checkPoints_AfterEscape, false);
		SetVisible (checkPoints_BeforeEscape, true);
	}

	internal void SetCheckpoint_AfterEscape ()
	{
		SetVisible (checkPoints_AfterEscape, true);
		SetVisible (checkPoints_BeforeEscape, false);
	}

	internal void SetCheckpoint_Solved ()
	{
		SetVisible (checkPoints_AfterEscape, false);
		SetVisible (checkPoints_BeforeEscape, false);
	}

	void SetVisible (GameObject[] array, bool value)
	{
		for (int i=0; i<array.Length; i++)
		{
			array [i].SetActive (value);
		}
	}

	void AttackC ()
	{
		// This blocks re-entry into C_Attack and does not interrupt an electrocution at B; from
		// any other state, C_Attack starts at once.
		if (fsm.GetCurrentState ().ID == Synobex.AIStateType_Scrapper.C_Attack
			|| fsm.GetCurrentState ().ID == Synobex.AIStateType_Scrapper.B_Electrocuted)
			return;
		fsm.ChangeState (Synobex.AIStateType_Scrapper.C_Attack);
	}

	void AttackA ()
	{
		Logger.Info ("ATTACK!!!! " + fsm.GetCurrentState ().ID);
		// An attack at A starts only from idle at A, so an attack or electrocution already in
		// progress is not restarted.
		if (fsm.GetCurrentState ().ID == Synobex.AIStateType_Scrapper.A_Idle)
		{
			fsm.ChangeState (Synobex.AIStateType_Scrapper.A_Attack);
		}
	}

	void AttackB ()
	{
		// An attack at B likewise starts only from B_Idle.
		if (fsm.GetCurrentState ().ID == Synobex.AIStateType_Scrapper.B_Idle)
		{
			fsm.ChangeState (Synobex.AIStateType_Scrapper.B_Attack);
		}
	}

	void ComeBack ()
	{
		// This change is unconditional: any state jumps to B_Land.
		fsm.ChangeState (Synobex.AIStateType_Scrapper.B_Land);
	}

	void Switch_A ()
	{
		// The switch at A electrocutes the scrapper whether it is idle or mid-attack.
		if (fsm.GetCurrentState ().ID == Synobex.AIStateType_Scrapper.A_Idle
			|| fsm.GetCurrentState ().ID == Synobex.AIStateType_Scrapper.A_Attack)
		{
			fsm.ChangeState (Synobex.AIStateType_Scrapper.A_Electrocuted);
		}
	}

	void Switch_B ()
	{
		// The switch at B works only during an attack at B.
		if (fsm.GetCurrentState ().ID == Synobex.AIStateType_Scrapper.B_Attack)
		{
			fsm.ChangeState (Synobex.AIStateType_Scrapper.B_Electrocuted);
		}
	}

	void Switch_B_Out ()
	{
		// Leaving switch B while electrocuted starts that state's countdown. The cast relies on
		// InitStates having registered AIState_Scrapper_B_Electrocuted under this ID.
		if (fsm.GetCurrentState ().ID == Synobex.AIStateType_Scrapper.B_Electrocuted)
		{
			((Synobex.AIState_Scrapper_B_Electrocuted)fsm.GetCurrentState ()).StartCountdown ();
		}
	}

	void Attack ()
	{
		if (player.IsGameOver())
			return;
		fsm.ChangeState (Synobex.AIStateType_Scrapper.A_Electrocuted);

	}

	protected override void MyUpdate ()
	{
		fsm.Update ();
	}
}
