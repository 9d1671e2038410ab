/*
 * Keeps a character's body parts indexed by type and switches them between an assembled pose and
 * loose physics states: dropped ragdoll, explosion, disassembly, pinning to a moving transform,
 * and shaking. Awake builds the type dictionary and two helper transforms, and every later method
 * looks parts up through that dictionary. Dropping methods set isDropped, and Reset clears it
 * while undoing the collision ignores and joint changes they made. Pin must run before
 * UpdatePinPosition, and PrimeShake before Shake, because each first step stores the state the
 * second one reads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using PrisaRia;

using Synobex;

public class BodyPartsManager : MonoBehaviour
{
	public GameObject explosionFx;
	public EntityPlayer player;

	public BodyPartController[] bodyParts;
	private int totalBodyParsts;

	/// <summary>
	/// Awake replaces this dictionary; lookups by type throw if bodyParts lacks that type, so every
	/// type named below must be present.
	/// </summary>
	private Dictionary<BodyPartType, BodyPartController> dictBodyParts = new Dictionary<BodyPartType, BodyPartController> ();
	private bool isDropped = false;

	// pin me to an object
	private Transform pinTrack;
	/// <summary>
	/// pinOffset is parented under pinTrack, so moving pinTrack carries the stored body offset
	/// along with it.
	/// </summary>
	private Transform pinOffset;
	private Transform trackMe;

	//check for any flaged ignored collision
	private Collider2D flagedIgnore = null;

	/// <summary>
	/// Shake jitters around this position and angle, which PrimeShake captures, so the part does
	/// not drift from step to step.
	/// </summary>
	private Vector3 startShakePos;
	private Vector3 startShakeAngle;
	private BodyPartController shakePart;
	private float nextShakeAt;

	void Awake ()
	{
		totalBodyParsts = bodyParts.Length;
		dictBodyParts = new Dictionary<BodyPartType, BodyPartController> ();

		for (int i = 0; i < totalBodyParsts; i++) {
			// Add throws on a repeated bodyPartType, so each type may appear only once in
			// bodyParts.
			dictBodyParts.Add (bodyParts [i].bodyPartType, bodyParts [i]);
		}

		if (explosionFx) {
			explosionFx.gameObject.SetActive (false);
		}

		// for tracking a corpse itself
		GameObject pin = new GameObject ("pinTrack");
		// Created fresh for each manager, with pinOffset as a child of pinTrack.
		pinTrack = pin.transform;
		pin = new GameObject ("pinOffset");
		pinOffset = pin.transform;
		pinOffset.parent = pinTrack;
	}

	internal BodyPartController GetBodyPart (BodyPartType bp)
	{
		return dictBodyParts [bp];
	}

	/// <summary>
	/// Restores the collisions that Pin and the explosion paths turned off. Only the collider most
	/// recently passed to IgnoreCollisionFrom is restored, because that field holds just one.
	/// </summary>
	private void ResetCollisions ()
	{
		IgnoreCollisionExplosion (false);
		IgnoreCollisionPin (false);
		if (flagedIgnore) {
			IgnoreCollisionFrom (flagedIgnore, false);
		}
	}

	internal void IgnoreCollisionFrom (Collider2D otherCollider, bool ignore)
	{
		for (int i = 0; i < totalBodyParsts; i++) {
			Physics2D.IgnoreCollision (bodyParts [i].coll2D, otherCollider, ignore);
		}
		flagedIgnore = otherCollider;
	}


	// Ignore Collision



	void IgnoreCollisionPin ()
	{
		IgnoreCollisionPin (true);
	}

    /// <summary>
    /// Pairs are each arm segment with the body, each lower arm with its same-side upper leg, and
    /// all four left/right leg segment pairs.
    /// </summary>
    void IgnoreCollisionPin(bool value) {
        Physics2D.IgnoreCollision(dictBodyParts[BodyPartType.L_Arm_T].coll2D, dictBodyParts[BodyPartType.Body].coll2D, value);
        Physics2D.IgnoreCollision(dictBodyParts[BodyPartType.L_Arm_B].coll2D, dictBodyParts[BodyPartType.Body].coll2D, value);
        Physics2D.IgnoreCollision(dictBodyParts[BodyPartType.R_Arm_T].coll2D, dictBodyParts[BodyPartType.Body].coll2D, value);
        Physics2D.IgnoreCollision(dictBodyParts[BodyPartType.R_Arm_B].coll2D, dictBodyParts[BodyPartType.Body].coll2D, value);

        // I may not have to turn on
        Physics2D.IgnoreCollision(dictBodyParts[BodyPartType.L_Arm_B].coll2D, dictBodyParts[BodyPartType.L_Leg_T].coll2D, value);
        Physics2D.IgnoreCollision(dictBodyParts[BodyPartType.R_Arm_B].coll2D, dictBodyParts[BodyPartType.R_Leg_T].coll2D, value);

        // Needed for Legs
        Physics2D.IgnoreCollision(dictBodyParts[BodyPartType.R_Leg_T].coll2D, dictBodyParts[BodyPartType.L_Leg_T].coll2D, value);
        Physics2D.IgnoreCollision(dictBodyParts[BodyPartType.R_Leg_B].coll2D, dictBodyParts[BodyPartType.L_Leg_B].coll2D, value);
        Physics2D.IgnoreCollision(dictBodyParts[BodyPartType.R_Leg_T].coll2D, dictBodyParts[BodyPartType.L_Leg_B].coll2D, value);
        Physics2D.IgnoreCollision(dictBodyParts[BodyPartType.R_Leg_B].coll2D, dictBodyParts[BodyPartType.L_Leg_T].coll2D, value);
    }

    void IgnoreCollisionExplosion ()
	{
		IgnoreCollisionExplosion (true);
	}

	/// <summary>
	/// Each limb's upper and lower segments are set not to collide once their joints are cut.
	/// </summary>
	void IgnoreCollisionExplosion (bool value)
	{
        Physics2D.IgnoreCollision(dictBodyParts[BodyPartType.L_Arm_T].coll2D, dictBodyParts[BodyPartType.L_Arm_B].coll2D, value);
        Physics2D.IgnoreCollision(dictBodyParts[BodyPartType.R_Arm_T].coll2D, dictBodyParts[BodyPartType.R_Arm_B].coll2D, value);
        Physics2D.IgnoreCollision(dictBodyParts[BodyPartType.R_Leg_T].coll2D, dictBodyParts[BodyPartType.R_Leg_B].coll2D, value);
        Physics2D.IgnoreCollision(dictBodyParts[BodyPartType.L_Leg_T].coll2D, dictBodyParts[BodyPartType.L_Leg_B].coll2D, value);
    }

    void CollideConnected(bool value) {
        for (int i = 0; i < totalBodyParsts; i++) {
            bodyParts[i].CollideConnected(value);
        }
    }

    #region Controls

    internal void Ragdoll ()
	{
		// for extendability, but not required now...
		DropAll ();
	}

	// Freezes the dead body to the position you as the object you have Pinned
	internal void Pin (Collider2D collider)
	{
		Pin (collider.transform);
	}

	/// <summary>
	/// Drops the body, then makes the body kinematic-free of its rigidbody and tilts it. It records
	/// the tracked pose and the body pose into the two helpers so that their relative offset is
	/// kept. Example: with no rotation, tracked at (5,0) and body at (5,2) gives a local offset
	/// (0,2); when the tracked object moves to (7,0), UpdatePinPosition puts the body at (7,2).
	/// </summary>
	internal void Pin (Transform toTrack)
	{
		// to restore from 'remove' 
		DropAll ();

		BodyPartController mainBody = dictBodyParts [BodyPartType.Body];
		BodyPartController head = dictBodyParts [BodyPartType.Head];
		// RESET BODY
        mainBody.DisableRigidBody();

        // The int overload gives 10 to 24. The same value becomes the body's z angle in degrees
        // and the head's torque.
        float torque = UnityEngine.Random.Range(10, 25) * PrisaRia.HelperRandom.GetRandomModifier();

		Vector3 newAngle = mainBody.transform.localEulerAngles;
		newAngle.z = torque;
		mainBody.transform.localEulerAngles = newAngle;

        head.AddTorque(torque);

        // do not Collide The Pining Body Part with anything
        IgnoreCollisionPin();

		trackMe = toTrack;
		pinTrack.position = trackMe.position;
		pinTrack.rotation = trackMe.rotation;

		pinOffset.position = mainBody.transform.position;
		pinOffset.rotation = mainBody.transform.rotation;
	}

	/// <summary>
	/// Relies on Pin having set trackMe, and is meant to be called repeatedly while pinned.
	/// </summary>
	internal void UpdatePinPosition ()
	{
		pinTrack.position = trackMe.position;
		pinTrack.rotation = trackMe.rotation;

		BodyPartController mainBody = dictBodyParts [BodyPartType.Body];
		mainBody.transform.position = pinOffset.position;
		mainBody.transform.rotation = pinOffset.rotation;
	}



	internal void PrimeShake (BodyPartType bodyPart)
	{
		shakePart = dictBodyParts [bodyPart];
		startShakePos = shakePart.transform.position;
		startShakeAngle = shakePart.transform.eulerAngles;
		// Setting nextShakeAt to now lets the first Shake call act at once.
		nextShakeAt = Time.time;
	}

	internal void Shake ()
	{
		if (nextShakeAt > Time.time) {
			return;
		}

		// Throttles steps to one every 5 to 20 milliseconds.
		nextShakeAt = Time.time + UnityEngine.Random.Range (0.005f, 0.02f);

		float dimension = 0.04f;
		float randX = UnityEngine.Random.Range (-dimension, dimension);
		float randY = UnityEngine.Random.Range (-dimension, dimension);
		float randAngle = UnityEngine.Random.Range (-10f, 10f);
		// Offsets are taken from the captured start, within ±0.04 units and ±10 degrees.
		shakePart.transform.position = startShakePos + new Vector3 (randX, randY, 0);
		shakePart.transform.eulerAngles = startShakeAngle + new Vector3 (0, 0, randAngle);

		// On each step the lower arms get mirrored impulses, up and out to either side.
		BodyPartController leftArm = dictBodyParts [BodyPartType.L_Arm_B];
		leftArm.AddForce (0.3f, 0.6f, ForceMode2D.Impulse); 

		BodyPartController rightArm = dictBodyParts [BodyPartType.R_Arm_B];
		rightArm.AddForce (-0.3f, 0.6f, ForceMode2D.Impulse); 
	}

	/// <summary>
	/// Parts are dropped before the joints are cut and force is added, so that they move under
	/// physics. Collisions between limb segments are then ignored so the freed pieces do not hit
	/// each other.
	/// </summary>
	internal void Explode (float modifier = 1f)
	{
		if (explosionFx) {
			explosionFx.gameObject.SetActive (true);
		}
		DropAll ();
		DisableHingJointLimbs ();
		AddForceAll (modifier);
		IgnoreCollisionExplosion ();
	}

	/// <summary>
	/// Follows the same steps as Explode, but the push comes from the given velocity instead of
	/// random force.
	/// </summary>
	internal void Disassemble (Vector2 velocity)
	{
		// heads from attacks 
		DropAll ();
		DisableHingJointLimbs ();
		AddForceAll (velocity);
		IgnoreCollisionExplosion ();
	}

	/// <summary>
	/// Only the upper limb segments and the head lose their hinges. Lower segments stay jointed to
	/// their upper halves.
	/// </summary>
	void DisableHingJointLimbs ()
	{
		BodyPartController lArmT = dictBodyParts [BodyPartType.L_Arm_T];
		BodyPartController rArmT = dictBodyParts [BodyPartType.R_Arm_T];
		BodyPartController lLegT = dictBodyParts [BodyPartType.L_Leg_T];
		BodyPartController rLegT = dictBodyParts [BodyPartType.R_Leg_T];
		BodyPartController head = dictBodyParts [BodyPartType.Head];

		lArmT.DisableHingeJoint ();
		rArmT.DisableHingeJoint ();
		lLegT.DisableHingeJoint ();
		rLegT.DisableHingeJoint ();
		head.DisableHingeJoint ();
	}

	void EnableHingJointLimbs ()
	{
		BodyPartController lArmT = dictBodyParts [BodyPartType.L_Arm_T];
		BodyPartController rArmT = dictBodyParts [BodyPartType.R_Arm_T];
		BodyPartController lLegT = dictBodyParts [BodyPartType.L_Leg_T];
		BodyPartController rLegT = dictBodyParts [BodyPartType.R_Leg_T];
		BodyPartController head = dictBodyParts [BodyPartType.Head];

		lArmT.EnableHingeJoint ();
		rArmT.EnableHingeJoint ();
		lLegT.EnableHingeJoint ();
		rLegT.EnableHingeJoint ();
		head.EnableHingeJoint ();
	}

	/// <summary>
	/// Undoes the dropping methods: it resets the active parts, hides the effect, restores
	/// collisions and re-enables hinges.
	/// </summary>
	internal void Reset ()
	{
		ResetAll ();
		if (explosionFx) {
			explosionFx.gameObject.SetActive (false);
		}
		ResetCollisions ();
		EnableHingJointLimbs ();
	}

	void DropAll ()
	{
		// Inactive parts are skipped here and in ResetAll.
		isDropped = true;
		for (int i = 0; i < totalBodyParsts; i++) {
			if (bodyParts [i].gameObject.activeSelf) {
				bodyParts [i].Drop ();
			}
		}
	}

	void ResetAll ()
	{
		for (int i = 0; i < totalBodyParsts; i++) {
			if (bodyParts [i].gameObject.activeSelf) {
				bodyParts [i].Reset ();
			}
		}
		isDropped = false;
	}



	void AddForceAll (float modifier = 1f)
	{
		isDropped = true;
		for (int i = 0; i < totalBodyParsts; i++) {
			if (bodyParts [i].gameObject.activeSelf == false) {
				continue;
			}

			// The int overloads give x 100 to 249 with a random sign, y 200 to 299 (always
			// upward), and torque 4 to 9 with a random sign. With modifier 2, x falls in ±200 to
			// 498.
			float xPower = UnityEngine.Random.Range (100, 250);
			if (UnityEngine.Random.value > 0.5) {
				xPower = -xPower;
			}
			float yPower = UnityEngine.Random.Range (200, 300);
			bodyParts [i].AddForce (xPower * modifier, yPower * modifier);

			float torquePower = UnityEngine.Random.Range (4, 10);
			if (UnityEngine.Random.value > 0.5) {
				torquePower = -torquePower;
			}

			bodyParts [i].AddTorque (torquePower);
		}
	}

	void AddForceAll (Vector2 velocity)
	{
		isDropped = true;
		for (int i = 0; i < totalBodyParsts; i++) {
			if (bodyParts [i].gameObject.activeSelf == false) {
				continue;
			}

			// Force is velocity times 35. For example, (2,1) becomes (70,35).
			float xPower = velocity.x * 35;
			float yPower = velocity.y * 35;

			bodyParts [i].AddForce (xPower, yPower);

			// Torque is 1 to 2, negated when moving right, so parts spin in line with the push
			// direction.
			float torquePower = UnityEngine.Random.Range (1f, 2f);
			if (velocity.x > 0) {
				torquePower = -torquePower;
			}

			bodyParts [i].AddTorque (torquePower);
		}
	}
	#endregion

	void TestUnit ()
	{
		
	}

	void CurrentTest ()
	{
		TestExplosion ();

	}

	void TestExplosion ()
	{
		// Toggles between an exploded state and the reset state on each call.
		if (!isDropped) {
			Explode ();
		} else {
			Reset ();
		}
	}

}
