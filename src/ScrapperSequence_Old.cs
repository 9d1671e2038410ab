/*
 * Runs a scripted encounter in which a scrapper grabs, escapes and comes back, tied to
 * checkpoints. The four reset overrides pick the scrapper's pose, the crate's spot, the visible
 * checkpoint set and whether attack detector A is active. Each override calls SharedReset, then
 * adjusts the flags it needs. Triggers wired in MyAwake start the escape, the come-back, the C
 * attack and electrocution. MyUpdate runs the timers that end these states and polls detectors A
 * and B for repeat attacks. stepAcompleted lets attack A and the escape happen once, and
 * hasCombeBack gates the come-back and attack B.
 */
using Synobex;
using UnityEngine;

public class ScrapperSequence_Old : ResetGate_CheckPoints {
    public bool test = false;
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
    EntityPlayer player;
    bool isEscaping = false;
    float stopEscapeAtTime = 0;
    bool isAttacking = false;
    float stopAttackAt = 0;
    bool isElectrocuted = false;
    bool hasCombeBack = false;
    bool stepAcompleted = false;
    bool hasDeElectrocuteCountDown = false;
    float deElectrocuteAtTime = 0;
    float deactivateAtTime = 0;
    bool checkForDeactivation = false;
    /// <summary>
    /// Local poses for rootMove at spots B and C, and the world position that HideScrapper moves it
    /// to.
    /// </summary>
    readonly Vector3 pos_B = new Vector3(17.544f, 0.3592f, 0);
    readonly Vector3 pos_B_Angle = new Vector3(0,0, -6f);
    readonly Vector3 pos_C = new Vector3(24.773f,4.649f, 0);
    readonly Vector3 pos_C_Angle = new Vector3(0,0 , -9.93f);
    readonly Vector3 pos_hidden = new Vector3(-1368.81f, -83.09f, 0);
    readonly Vector3 scale_default = new Vector3(1,1,1);
    readonly Vector3 scale_flipped = new Vector3(-1,1,1);
    #region implemented abstract members of ResetGate_CheckPoints

    protected override void ResetOnOtherCheckpoints_Unsolved ()
    {
        ScrapperPosition_A ();
        SetCheckpoint_BeforeEscape ();
        detectorAttack_A.gameObject.SetActive (true);
        SharedReset ();
        // SharedReset has just set stepAcompleted and hasCombeBack to true; these lines clear them
        // again so switch A and the come-back can fire.
        stepAcompleted = false;
        SetComeBack (false);
        if (test) {
            // test lets the editor start with the crate already at spot B.
            SetCratePosB ();
        } else {
            SetCratePosA ();
        }
    }

    protected override void ResetOnCheckpoints_Solved ()
    {
        SetCheckpoint_Solved ();
        HideScrapper ();
        detectorAttack_A.gameObject.SetActive (false);
        SharedReset ();
        SetCratePosB ();
    }

    protected override void ResetOnCheckpoints_Stage1 ()
    {
        SetCheckpoint_AfterEscape ();
        HideScrapper ();
        detectorAttack_A.gameObject.SetActive (false);
        SharedReset ();
        // Cleared after SharedReset so the come-back trigger can still bring the scrapper to spot
        // B.
        SetComeBack (false);
        SetCratePosB ();
    }

    protected override void ResetOnCheckpoints_Stage2 ()
    {
        SetCheckpoint_AfterEscape ();
        ScrapperPosition_B ();
        detectorAttack_A.gameObject.SetActive (false);
        SharedReset ();
        SetCratePosB ();
    }

	void SharedReset()
	{      
		isElectrocuted = false;
		isEscaping = false;
		isAttacking = false;
		SetComeBack (true);
		colliderAttackClaw.SetActive (false);
		checkForDeactivation = false;
		hasDeElectrocuteCountDown = false;
        // Marking step A done here blocks attack A and switch A unless the caller clears the flag
        // afterwards.
        stepAcompleted = true;
    }
    #endregion

    protected override void MyAwake ()
    {
        // Outside the editor, test is forced off so the crate always starts at spot A in the
        // unsolved reset.
        if (!Application.isEditor) {
            test = false;
        }
        detectorAttack_C.TriggerEnter += AttackC;
        detectorComeBack.TriggerEnter+= ComeBack;
        detectorSwitch_A.TriggerEnter += Switch_A;
        detectorSwitch_B.TriggerEnter += Switch_B;
        detectorSwitch_B.TriggerLeave += Switch_B_Out;
		// Detectors A and B get no handlers here; MyUpdate polls their _isPlayerInTrigger instead.
		GameObject tempGO = GoRegistry.Find(RegisterUniqueTag.Player);
		player = tempGO.GetComponent<EntityPlayer>();
    }

	void ScrapperPosition_A()
	{
		HelperAnimation.PlayAnim(animScrapper,1,"Idle");
		rootMove.localPosition = Vector3.zero;
        rootMove.localEulerAngles = Vector3.zero;
        rootFlip.localScale = (scale_default);
    }

	void ScrapperPosition_B()
	{
		HelperAnimation.PlayAnim(animScrapper,1,"Idle");
        rootMove.localPosition = (pos_B);
        rootMove.localEulerAngles = (pos_B_Angle);
        // The negative x scale on rootFlip mirrors the scrapper.
        rootFlip.localScale = (scale_flipped);
    }

	void ScrapperPosition_C()
	{
		rootMove.localPosition = (pos_C);
        rootMove.localEulerAngles = (pos_C_Angle);
        rootFlip.localScale = (scale_flipped);
	}

	void HideScrapper()
	{
		animScrapper.Rewind ();
		animScrapper.Play ("Idle", PlayMode.StopAll);
        // Sets a world position, unlike the local poses, so where the parent sits does not matter.
        rootMove.position = (pos_hidden);
        rootFlip.localScale = (scale_default);
    }

	void SetCratePosA()
	{
		crate.position = cratePosA.position;
		crate.rotation = cratePosA.rotation;
	}

	void SetCratePosB()
	{
		crate.position = cratePosB.position;
		crate.rotation = cratePosB.rotation;
	}

	void SetCheckpoint_BeforeEscape()
	{
		SetVisible (checkPoints_AfterEscape, false);
		SetVisible (checkPoints_BeforeEscape, true);
    }

	void SetCheckpoint_AfterEscape()
	{
		SetVisible (checkPoints_AfterEscape, true);
		SetVisible (checkPoints_BeforeEscape, false);
    }

	void SetCheckpoint_Solved()
	{
		SetVisible (checkPoints_AfterEscape, false);
		SetVisible (checkPoints_BeforeEscape, false);
    }

	void SetVisible(GameObject[] array,bool value)
	{
        for(int i = 0; i < array.Length; i++) {
			array[i].SetActive (value);
		}
	}

	void AttackC()
	{
		if (isAttacking) {
			return;
		}
		if (isElectrocuted) {
			return;
		}
		isAttacking = true;
		// MyUpdate ends this attack after 30 s. Because checkForDeactivation stays unset, the claw
		// collider is not switched off early.
		stopAttackAt = Time.time + 30;
		colliderAttackClaw.SetActive (true);
        player.ChangeState(BehaviourState.Grabbed, 5f);
        ScrapperPosition_C();
		// The ComeBack clip plays first, with Attack queued after it.
		HelperAnimation.PlayAnim (animScrapper, 1f, "ComeBack");
		HelperAnimation.Queue (animScrapper, "Attack");
    }

	void AttackA()
	{
		Attack ();
    }


	void AttackB()
	{
		Attack ();
    }

	void SetComeBack(bool value)
	{
		hasCombeBack = value;
    }

	/// <summary>
	/// Runs once until hasCombeBack is cleared. It cancels any attack or escape, snaps to pose B,
	/// then rewinds ComeBack and queues a 0.25 s crossfade to Idle.
	/// </summary>
	void ComeBack()
	{
		if (hasCombeBack) {
			return;
		}
		SetComeBack (true);
		isAttacking = false;
		isEscaping = false;
		rootMove.localPosition = pos_B;
        rootMove.localEulerAngles = pos_B_Angle;
        rootFlip.localScale = scale_flipped;

        animScrapper.Play ("ComeBack");
		animScrapper.Rewind ();
		animScrapper.CrossFadeQueued ("Idle", 0.25f);
    }


	void Switch_A()
	{
		if (stepAcompleted) {
			return;
		}
		stepAcompleted = true;
		isEscaping = true;
		// MyUpdate finishes the escape 2.75 s later.
		stopEscapeAtTime = Time.time +2.75f;
		HelperAnimation.PlayAnim (animScrapper, 1f, "Escape");
    }

	void Switch_B()
	{
		if (isElectrocuted) {
			return;
		}
		// Electrocution only takes hold during an attack. isAttacking stays true, and AttackC
		// ignores its trigger while electrocuted.
		if (!isAttacking) {
			return;
		}
		isElectrocuted = true;
		HelperAnimation.PlayAnim (animScrapper, 1f, "Electrocuted");
    }

	/// <summary>
	/// Leaving switch B starts a 7.5 s countdown; re-entering does not cancel it, because Switch_B
	/// returns early while electrocuted.
	/// </summary>
	void Switch_B_Out()
	{
		if (isElectrocuted) {
			hasDeElectrocuteCountDown = true;
			deElectrocuteAtTime = Time.time + 7.5f;
		}
    }

	void Attack()
	{
		if (isEscaping) {
			return;
		}
		if (isAttacking) {
			return;
		}
        if(player.IsGameOver()) {
            return;
        }
		// A running Attack is requeued to play now with a crossfade; otherwise it is rewound so it
		// starts from the beginning.
		if (animScrapper.IsPlaying ("Attack")) {
			animScrapper.CrossFadeQueued ("Attack", 0.25f,QueueMode.PlayNow);
		} else {
			animScrapper.Rewind ("Attack");
			animScrapper.CrossFade ("Attack",0.25f);
		}
		isAttacking = true;
		// An attack at t = 10 switches the claw collider off after 11.25 and ends after 13.6.
		stopAttackAt = Time.time + 3.6f;
		checkForDeactivation = true;
		deactivateAtTime = Time.time + 1.25f;
		colliderAttackClaw.SetActive (true);
	}

    protected override void MyUpdate ()
    {
		// Checked first, so electrocution can end even while an attack is running.
		if (hasDeElectrocuteCountDown) {
			if (Time.time > deElectrocuteAtTime) {
				isElectrocuted = false;
				hasDeElectrocuteCountDown = false;
				animScrapper.CrossFade ("GoBackToIdle", 0.35f);
				animScrapper.CrossFadeQueued ("Idle", 0.6f);
            }
		}
		if (isAttacking) {
			if (checkForDeactivation) {
				if (Time.time > deactivateAtTime) {
					// During game over the claw stays active, and the check repeats every frame
					// until game over ends.
					if (!player.IsGameOver()) {
						checkForDeactivation = false;
						colliderAttackClaw.SetActive (false);
                    }
                }
            }
			if (Time.time > stopAttackAt) {
				isAttacking = false;
				animScrapper.CrossFadeQueued ("Idle", 0.6f);
				colliderAttackClaw.SetActive (false);
            }
            // An active attack skips the escape timer and the detector polling for this frame.
            return;
        }
        if (isEscaping) {
			if (Time.time > stopEscapeAtTime) {
                isEscaping = false;

                // In game over the scrapper stays put and no spawn point is registered; isEscaping
                // is already cleared, so this branch does not run again.
                if (player.IsGameOver()) {
                    return;
                }

				SetComeBack (false);
				HideScrapper ();
				SetCheckpoint_AfterEscape ();
				// Needs the first after-escape checkpoint to carry a CheckPoint component.
				player.RegisterSpawnPoint (checkPoints_AfterEscape [0].GetComponent<CheckPoint>().GetCheckPointId());
            }
        }
        // Detector A takes priority: while the player is in it, B is not polled, even when attack
        // A is no longer allowed.
        if (detectorAttack_A._isPlayerInTrigger) {
			if (!stepAcompleted) {
				AttackA ();
            }
        } else if (detectorAttack_B._isPlayerInTrigger) {
			if (hasCombeBack) {
				AttackB ();
            }
        }
    }
}
