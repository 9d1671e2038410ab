using UnityEngine;
using Synobex;

/// <summary>
/// A platform that sinks, or tilts when rotate is set, each time the player lands on it while
/// moving downward, and that fires the base trigger after jumpToTrigger such landings. A qualifying
/// entry starts an animation that FixedUpdate plays out by interpolating the rigidbody's position
/// or rotation toward distancesY[n] over speeds[n] seconds. On the last landing the base event
/// fires at once, or at the end of that landing's animation when triggerOnLastAnimEnd is set.
/// MyReset clears the count and the flags so the platform can be used again.
/// </summary>
public class Trigger_JumpOn : Trigger {
	/// <summary>
	/// How much back the rigidbody move when player jump ontop.
	/// </summary>
	public float[] distancesY;
	private float jumpSpeed		= -2f;
	public float[] speeds;
	public bool triggerOnLastAnimEnd;
	public Rigidbody2D myRigidBody2D;
	
	/// Set count as completed after x amount of jumps. After that the 
	/// rigidbody will stop moving. 
	public int jumpToTrigger	= 1;

	public bool rotate;
	public AnimReset_Rotate animResetRotate;

	private int jumpCount;
	private bool isAnimating;
	private bool doneReceivingColliders;
	private float timeStartedMoving;
	private float currentSpeed;
	private Vector3 startPosition;
	private Vector3 currentWaypoint;
	private Collider2D cachedOther;

	
	public override void OnInit()
	{
		base.OnInit();
		if (!myRigidBody2D) {
			myRigidBody2D	= GetComponent<Rigidbody2D>();
		}
	}
	
	protected override void TriggerEnterEvent(Collider2D other)
	{
		if (doneReceivingColliders) {
			return;
		}
		if (isAnimating) {
			return;
		}
		DummyEntityPlayer dummyEntityPlayer	= other.GetComponent<DummyEntityPlayer>();
		if (!dummyEntityPlayer) {
			return;
		}
		EntityPlayer player	= dummyEntityPlayer.player;
		// Only a downward speed faster than 2 counts as a landing: a velocity of -3 counts, while
		// -1 does not.
		if (player.physic.Velocity.y < jumpSpeed) {
			jumpCount++;
			if (jumpCount >= jumpToTrigger) {
				doneReceivingColliders = true;
				
				if (!triggerOnLastAnimEnd) {
					base.TriggerEnterEvent(other);
					isAnimating	= false;
					return;
				}
			}
			cachedOther		= other;
			isAnimating		= true;
			timeStartedMoving	= Time.time;
			// jumpCount is at least 1 here, so landing n uses index n-1; speeds and distancesY
			// need at least jumpToTrigger entries.
			currentSpeed		= speeds[jumpCount-1];
			if (rotate) {
				currentWaypoint	= myRigidBody2D.transform.localEulerAngles;
				currentWaypoint.z += -distancesY[jumpCount-1];

				startPosition	= myRigidBody2D.transform.localEulerAngles;
			}
			else {
				currentWaypoint	= transform.position + transform.up * -distancesY[jumpCount-1];
				startPosition	= transform.position;
			}
		}
		else {
			return;
		}
	}

	public override void MyReset()
	{
		base.MyReset();
		jumpCount				= 0;
		isAnimating				= false;
		doneReceivingColliders	= false;
	}
	
	void FixedUpdate()
	{
		if (!isAnimating) {
			return;
		}
		// This is normalised progress. With currentSpeed 0.5, 0.25 s after the start gives 0.5,
		// which is halfway.
		float length	= (Time.time - timeStartedMoving) / currentSpeed;
		if (length >= 1) {
			isAnimating	= false;
			if (triggerOnLastAnimEnd && jumpCount >= jumpToTrigger) {
				doneReceivingColliders	= true;
				base.TriggerEnterEvent(cachedOther);
			}
		}
		else {
			if (rotate) {
				float angle	= Mathf.LerpAngle(startPosition.z, currentWaypoint.z, length);
				if (animResetRotate) {
					animResetRotate.SetToAngle(angle);
				}
				else {
					myRigidBody2D.MoveRotation(angle);
				}
			}
			else {
				Vector3 newPosition	= Vector3.Lerp(startPosition, currentWaypoint, length);
				myRigidBody2D.MovePosition(newPosition);
			}
		}
	}

	public override void DrawLeGuizmo(){
		guizmoName	= "IconTriggerDynamic.png";
		base.DrawLeGuizmo();
	}
}
