/*
 * Moves the object's local position to random offsets around zero while isShaking is set, taking a
 * new offset every speed seconds. The presets call Shake with fixed ranges. A positive duration
 * stops the shake automatically; otherwise it runs until Stop, which snaps the position back to
 * zero.
 */
using UnityEngine;


public class CameraShake : MonoBehaviour {

	private float nextShakeAt;
	private float stopShakeAt;

	private float min;
	private float max;
	private float speed;

	private bool checkDuration;

	#region Container things

	internal bool isShaking{ get; private set; }
	#endregion

	public void Test(){
		Small ();
	}


	internal void Small(){
		Shake (0.01f, 0.013f, 0.03f, 0f);
	}
	internal void Medium(){
		Shake (0.010f, 0.016f, 0.03f, 0.0f);
	}
	internal void Large(){
		Shake (0.020f, 0.035f, 0.03f, 0.5f);
	}
	internal void Shake(float min, float max, float speed, float duration) {
		this.min = min;
		this.max = max;
		this.speed = speed;
		this.isShaking = true;
		this.stopShakeAt = Time.time + duration;
		// A duration of zero or less turns off the timed stop, so Small and Medium run until Stop
		// is called.
		this.checkDuration = duration <= 0 ? false : true;
	}
	
	internal void Stop() {
		this.isShaking = false;
		transform.localPosition = Vector3.zero;
	}

	// Update is called once per frame
	void Update () {
		if (!isShaking) {
			return;
		}


		if (checkDuration && Time.time > stopShakeAt) {
			Stop ();
			return;
		}

		if (Time.time > nextShakeAt) {
			Vector3 localPostion = transform.localPosition;
			float randX = UnityEngine.Random.Range (min, max);
			float randY =  UnityEngine.Random.Range (min, max);

			// One axis is chosen at random. If the current offset on that axis is positive, the
			// new one is made negative so the shake alternates, and the other axis gets a random
			// sign. The magnitude on each axis stays between min and max.
			if (UnityEngine.Random.value > 0.5f) {
				if (localPostion.x > 0) {
					randX *= -1;
				}
				int signY = UnityEngine.Random.value > 0.5f ? 1 : -1;
				randY *= signY;
			} else {
				if (localPostion.y > 0) {
					randY *= -1;
				}
				int signX = UnityEngine.Random.value > 0.5f ? 1 : -1;
				randX *= signX;
			}

			transform.localPosition = new Vector3 (randX , randY, 0);

			nextShakeAt = Time.time + speed;
		}



	}
}
