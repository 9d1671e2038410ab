using System;
using UnityEngine;

/// <summary>
/// What a Magnet pulls in: on entering a magnet's trigger it snaps to it, if there is room, and
/// moves to the magnet's centre at pullSpeed; a timed snap lets it go again.
/// </summary>
internal class MagnetAttracted : MonoBehaviour {
	public float pullSpeed = 2f;

	public event EventHandler OnSnapToMagnet;
	public event EventHandler OnReleaseFromMagnet;

	private Magnet magnet;
	private float releaseAt;

	void OnTriggerEnter2D(Collider2D other) {
		if (magnet) {
			return;
		}
		Magnet otherMagnet = other.GetComponent<Magnet>();
		if (!otherMagnet || !otherMagnet.Attach(this)) {
			return;
		}
		magnet = otherMagnet;
		releaseAt = Time.time + magnet.snapDuration;
		if (OnSnapToMagnet != null) {
			OnSnapToMagnet(this, EventArgs.Empty);
		}
	}

	void Update() {
		if (!magnet) {
			return;
		}
		// timedSnap is read each frame, so a magnet that stops timing keeps what it holds.
		if (magnet.timedSnap && Time.time > releaseAt) {
			Release();
			if (OnReleaseFromMagnet != null) {
				OnReleaseFromMagnet(this, EventArgs.Empty);
			}
			return;
		}
		Vector3 target = magnet.transform.position;
		target.z = transform.position.z;
		transform.position = Vector3.MoveTowards(transform.position, target, pullSpeed * Time.deltaTime);
	}

	/// <summary>
	/// Leaves the magnet, if any, without raising OnReleaseFromMagnet.
	/// </summary>
	internal void Despawn() {
		Release();
	}

	private void Release() {
		if (!magnet) {
			return;
		}
		magnet.Detach(this);
		magnet = null;
	}
}
