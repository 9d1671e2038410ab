/*
 * Runs a pitcher-plant puzzle that is solved once the plant's magnet holds at least one light bug,
 * or when the player enters either attack trigger, which also hurts the player. Update checks the
 * magnet every frame. If the player stands within 0.6 units of centerAttack at the moment of
 * solving, a hit is scheduled 0.54 s later and the player is dragged onto centerAttack over 0.15
 * s. MyReset restores the idle plant and the active magnet.
 */
using UnityEngine;
using System.Collections;

public class PitcherLight_Puzzle : ResetMe_CheckPoint
{
	public DeSpawner despawner;
	public SpawnPool lightBugPool;
	public Animation animPitcher;
	public Magnet_Master pitcherMagnet;
	public Trigger detectorAttack;
	public Trigger detectorAttack_Left;
	public Transform centerAttack;
	internal EntityPlayer player;
	private int requiredLigthBug = 1;
	private bool puzzleSolved;
	private bool checkPlayerPos;
	private float checkAtTime;
	private bool moveToHit;
	private float timeStarted;
	private Vector3 posStart;

	public override void OnInit ()
	{
		GameObject go = Synobex.GoRegistry.Find (Synobex.RegisterUniqueTag.Player);
		player = go.GetComponent<EntityPlayer> ();
		detectorAttack.TriggerEnter += AttackTrigger;
		detectorAttack_Left.TriggerEnter += AttackTriggerLeft;
	}

	void AttackTrigger ()
	{
		Attack (false);
	}

	void AttackTriggerLeft ()
	{
		Attack (true);
	}

	void Attack (bool left)
	{
		if (puzzleSolved)
			return;
		
		if (left)
		{
			// Each trigger acts only when the player is on the plant's side of it: right of the
			// left detector, or left of the right one.
			if (player.physic.GetPlayerPosition ().x < detectorAttack_Left.transform.position.x)
				return;
		}
		
		else
		{
			if (player.physic.GetPlayerPosition ().x > detectorAttack.transform.position.x)
				return;	
		}
		player.ChangeState (Synobex.AIStateType_Player.Hurt, 2.0f);
		SetPuzzleSolved ();
	}

	public override void MyReset ()
	{
		puzzleSolved = false;
		Synobex.HelperAnimation.PlayAnim (animPitcher, 1, "Idle");
		lightBugPool.MyReset ();
		
		moveToHit = false;
		despawner.gameObject.SetActive (false);
		pitcherMagnet.gameObject.SetActive (true);
		checkPlayerPos = false;
	}

	void Update ()
	{
		// These two run before the solved check, so a scheduled hit still plays after the puzzle
		// is marked solved.
		SetPlayerTarget ();
		MovePlayerToHit ();
		if (puzzleSolved)
		{
			return;	
		}
		if (pitcherMagnet.slaves >= requiredLigthBug)
		{
			float dis = 9999;
			
			dis = Mathf.Abs (centerAttack.position.x - player.physic.GetPlayerPosition ().x);
			if (dis < 0.6f)
			{
				// The hit is delayed by 0.54 s, and SetPlayerTarget starts the pull once this time
				// passes.
				checkAtTime = Time.time + 0.54f;
				checkPlayerPos = true;
			}
			Logger.Info ("distance " + dis);
			SetPuzzleSolved ();
		}
	}

	void SetPlayerTarget ()
	{
		if (checkPlayerPos)
		{
			if (Time.time < checkAtTime) 
				return;
			checkPlayerPos = false;
			moveToHit = true;
			timeStarted = Time.time;
			posStart = player.motionWheel.position;
			player.ChangeState (Synobex.AIStateType_Player.Hurt, 2.0f);
		}
	}

	void MovePlayerToHit ()
	{
		if (!moveToHit)
			return;
		float 
			percent = (Time.time - timeStarted) / 0.15f;
		if (percent > 1)
		{
			moveToHit = false;
			return;	
		}
		Vector3 
			newPos = Vector3.Lerp (posStart, centerAttack.position, percent);
		// The player keeps their original depth, and only x and y move.
		newPos.z = posStart.z;
		player.motionWheel.position = newPos;
	}

	void SetPuzzleSolved ()
	{
		Logger.Info ("Puzzle Solved!");
		Synobex.AudioBridge.PlayFx (Synobex.AudioPuzzle.PitcherPlant_BugCage, transform.position, -1);
		Synobex.HelperAnimation.PlayAnim (animPitcher, 1, "Attack");
		Synobex.HelperAnimation.Queue (animPitcher, "Chew");
		despawner.gameObject.SetActive (true);
		// Swaps the magnet for the despawner, and MyReset swaps them back.
		pitcherMagnet.gameObject.SetActive (false);
		puzzleSolved = true;
	}
}
