/*
 * Turns this object about z so that a downward ray from it, hitting the static layer, lands under
 * target's x position. While tracking, it steps toward that point at speed degrees per second.
 * After tracking stops, it turns back toward a z angle of zero, not toward the angle saved in
 * Awake, and then rests.
 */
using Synobex;
using UnityEngine;

public class RotateTowardPlayer : MonoBehaviour {

	public Transform target;
	public float speed = 15f;

	bool isResting;
	bool isTrackingPlayer;
	Quaternion startAngle;
	/// <summary>
	/// A one-slot buffer, so the raycast allocates nothing and only the first hit is kept.
	/// </summary>
	readonly RaycastHit2D[] results = new RaycastHit2D[1];

	void Awake() {
		startAngle = transform.rotation;
	}

	internal void MyReset() {
		StopTracking();
		transform.rotation = startAngle;
	}

	internal void StartTracking() {
		isTrackingPlayer = true;
		// Marked as resting so GoToRest has nothing to do until StopTracking clears the flag.
		isResting = true;
	}

	internal void StopTracking() {
		isTrackingPlayer = false;
		isResting = false;
	}

	void Update() {
		GoToRest();
		RotateLasers();
	}

	void GoToRest() {
		if (isTrackingPlayer) {
			return;
		}
		// is resting on start point? 
		if (isResting) {
			return;
		}

		// if within half a degree of start pos (fudge factor)
		if (Mathf.Abs(transform.eulerAngles.z) < 0.5f) {
			isResting = true;
			return;
		}

		// Angles under 90 turn back in the negative direction, and all others turn forward until
		// they wrap to near zero. For example, 300 degrees climbs toward 360 rather than
		// descending through 300 degrees.
		if (transform.eulerAngles.z < 90) {
			if (transform.eulerAngles.z > 0) {
				transform.Rotate(-Vector3.forward * Time.deltaTime * speed);
			} else {
				transform.Rotate(Vector3.forward * Time.deltaTime * speed);
			}
		} else {
			transform.Rotate(Vector3.forward * Time.deltaTime * speed);
		}
	}

	void RotateLasers() {
		if (!isTrackingPlayer) {
			return;
		}

		// Casts 100 units along the object's local down direction.
		int hitCount = Physics2D.RaycastNonAlloc(transform.position, -transform.up, results, 100, Globals.layerInt_Static);

		if (hitCount > 0) {
			Debug.DrawLine(transform.position, results[0].point, Color.green);

			// Within 0.05 units of the target's x, no turn is made, so the object does not turn
			// back and forth around the exact spot.
			float diff = Mathf.Abs(target.position.x - results[0].point.x);
			if (diff < 0.05f) {
				return;
			}
			if (target.position.x > results[0].point.x) {
				transform.Rotate(Vector3.forward * Time.deltaTime * speed);
			} else {
				transform.Rotate(-Vector3.forward * Time.deltaTime * speed);
			}
		}
	}
}
