/*
 * Handles an egg-nest puzzle where a dummy egg stays in place until solved and a physics egg then
 * takes its place. MyUpdate marks the puzzle solved when the rope swing's Energy passes 0.8 while
 * the player is on the ladder, and puts the player into climb idle. Half a second later,
 * FixedUpdate pins the real egg at the dummy's pose as a kinematic body. The next LateUpdate hides
 * the dummy and returns the egg to gravity. Checkpoint resets put the real egg at the solved or
 * unsolved spot and hide or show the dummy.
 */
using UnityEngine;
using Synobex;

public class CheckIfPuzzleSolved_Pipe_A_EggNest : ResetGate_CheckPoints
{
	public Trigger_Ladder ladder;
	public RopeSwing ropeSwing;

	public GameObject dummyEgg;
	public Rigidbody2D realEgg;

	public Transform eggPosition_Unsolved01;
	public Transform eggPosition_Solved;

	public GameObject checkpoint_Unsolved01;
	public GameObject checkpoint_Solved;

	bool solved;

	protected override void ResetOnCheckpoints_Solved()
	{
		checkpoint_Unsolved01.SetActive(false);
		checkpoint_Solved.SetActive(true);

		MoveEggTo(eggPosition_Solved.position, Vector3.zero);
		ResetEggPhysics();
		dummyEgg.SetActive(false);

		Vector3 pos = dummyEgg.transform.position;
		pos.z = 0F;
		dummyEgg.transform.position = pos;

		solved = true;
		countdown = false;
		eggPlaced = false;
	}
	
	protected override void ResetOnOtherCheckpoints_Unsolved()
	{
		checkpoint_Unsolved01.SetActive(true);
		checkpoint_Solved.SetActive(false);

		MoveEggTo(eggPosition_Unsolved01.position, Vector3.zero);
		dummyEgg.SetActive(true);
		
		solved = false;
		countdown = false;
		eggPlaced = false;
	}

	/// <summary>
	/// Sets both the transform and MovePosition and zeroes velocity so the body does not keep
	/// moving from its old pose; z is forced to 0.
	/// </summary>
	private void MoveEggTo(Vector3 newPos, Vector3 newRot)
	{
		newPos.z = 0F;

		realEgg.transform.position = newPos;
		realEgg.MovePosition(newPos);
		realEgg.velocity = Vector2.zero;
		realEgg.angularVelocity = 0;
		realEgg.transform.eulerAngles = newRot;
	}

	private void ResetEggPhysics()
	{
		realEgg.gravityScale = 1;
		realEgg.mass = 1;
		eggPlaced = false;
		countdown = false;
		realEgg.interpolation = RigidbodyInterpolation2D.None;

		// LateUpdate then flips isKinematic once per frame for four frames (counter 1 to 4) and
		// finally leaves the body dynamic with interpolation on.
		forceKinematic = true;
		counter = 0;
	}

	bool forceKinematic;
	int counter;
	bool countdown;
	bool eggPlaced;
	float countdownStop;

	private void FixedUpdate()
	{
		// Runs on every physics step after the deadline until LateUpdate clears countdown.
		if(countdown && Time.time > countdownStop)
		{
			Vector3 pos = dummyEgg.transform.position;
			pos.z = 0F;

			Rigidbody2D rb = realEgg.GetComponent<Rigidbody2D>();
			
			rb.interpolation = RigidbodyInterpolation2D.None;
			rb.isKinematic = true;
			rb.gravityScale = 0F;
			rb.mass = 0F;
			
			realEgg.transform.position = pos;
			rb.MovePosition(pos);
			rb.velocity = Vector2.zero;
			rb.angularVelocity = 0;
			realEgg.transform.rotation = dummyEgg.transform.rotation;

			eggPlaced = true;
		}
	}

	private void LateUpdate()
	{
		if(eggPlaced)
		{
			dummyEgg.SetActive(false);

			Rigidbody2D rb = realEgg.GetComponent<Rigidbody2D>();

			rb.velocity = Vector2.zero;
			rb.angularVelocity = 0;

			rb.isKinematic = false;
			rb.gravityScale = 1;
			rb.mass = 1;
			eggPlaced = false;
			countdown = false;

			rb.interpolation = RigidbodyInterpolation2D.None;
		}

		if(forceKinematic)
		{
			realEgg.isKinematic = !realEgg.isKinematic;
			counter++;
			if(counter > 3)
			{
				forceKinematic = false;
				realEgg.isKinematic = false;
				realEgg.interpolation = RigidbodyInterpolation2D.Interpolate;
			}
		}
	}

	protected override void MyUpdate()
	{
		if(!solved && ropeSwing.Energy > 0.8F)
		{
			EntityPlayer player = GoRegistry.Find(RegisterUniqueTag.Player).GetComponent<EntityPlayer>();
			AIState_Player state =  player.GetCurrentState();
			// Outside the ladder state, solved stays false, so the check runs again next frame.
			if(state.ID != AIStateType_Player.ladder){ return;}

			solved = true;
			countdown = true;
			countdownStop = Time.time + 0.5F;
			player.ChangeState(AIStateType_Player.climb_Idle, ladder);
		}
	}
}
