using Synobex;
using UnityEngine;

/// <summary>
/// Plays its impact sound where its object lands, each time it comes down on something, while it
/// is active. SetInactive silences it (a Transformer does so when it hides the object); a checkpoint
/// reset makes it active again.
/// </summary>
public class AudioPlayOnGroundImpact : ResetMe_CheckPoint
{
	public AudioRobot impactSound = AudioRobot.Collide_Metal1;

	internal bool isActive;

	public override void OnInit() {
		MyReset();
	}

	public override void MyReset() {
		isActive = true;
	}

	internal void SetInactive() {
		isActive = false;
	}

	/// <summary>
	/// Only what the object comes down on counts: something whose top is below the object's
	/// middle.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D collision) {
		if (!isActive || collision.collider.bounds.max.y > collision.otherCollider.bounds.center.y) {
			return;
		}
		AudioBridge.PlayFx(impactSound, transform.position);
	}
}
