/*
 * Spins a 2D rigidbody at speed degrees per second in FixedUpdate instead of running the base
 * tween, and carries the rigidbodies in makeChilds along as if they were children. At init it
 * makes one empty transform per listed body, parented to this object at that body's pose. Each
 * physics step then moves each real body to its proxy's world position and, when rotate is set, to
 * the proxy's z angle.
 */
using Synobex;
using UnityEngine;

public class AnimReset_Rotate : AnimReset {

	public Rigidbody2D[] makeChilds;
	public bool rotate = true;

	Vector3 starRot;
	Rigidbody2D myRigidBody;
	Transform[] dummyChilds;

	public override void OnInit() {
		base.OnInit();
		starRot = transform.localEulerAngles;
		myRigidBody = GetComponent<Rigidbody2D>();
		// An empty makeChilds gives an empty proxy array, so the loops below do nothing.
		dummyChilds = new Transform[makeChilds.Length];
		if (makeChilds.Length > 0) {
			for (int i = 0; i < makeChilds.Length; i++) {
				GameObject go = new GameObject();
				go.transform.position = makeChilds[i].position;
				go.transform.rotation = makeChilds[i].transform.rotation;
				go.transform.SetParent(transform);
				dummyChilds[i] = go.transform;
			}
		}
	}

	/// <summary>
	/// Left empty so that speed keeps any value. A negative speed reverses the spin and zero holds
	/// it still.
	/// </summary>
	protected override void SanitizeInput() {

	}

	internal override void SetStartPosition() {
		// Sets the transform angles directly rather than going through the rigidbody.
		transform.localEulerAngles = starRot;
	}

	internal override void SetEndPosition() {
		base.SetEndPosition();
	}

	protected override void UpdateAnimation() {
		// not here!
	}

	void FixedUpdate() {
		if (!isAnimating) {
			return;
		}
		// Example: speed 90 with a 0.02 second fixed step adds 1.8 degrees per step.
		float amount = speed * Time.fixedDeltaTime;

		SetToAngle(myRigidBody.rotation + amount);
	}

	internal void SetToAngle(float newAngle) {
		myRigidBody.MoveRotation(newAngle);

		if (makeChilds.Length > 0) {
			for (int i = 0; i < makeChilds.Length; i++) {
				// Index i of dummyChilds pairs with index i of makeChilds, because both arrays
				// were filled in the same order at init.
				makeChilds[i].MovePosition(dummyChilds[i].position);
				if (rotate) {
					makeChilds[i].MoveRotation(dummyChilds[i].eulerAngles.z);
				}
			}
		}
	}
}
