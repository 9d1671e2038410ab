/*
 * Moves the object in local space from its initial position to that position plus motion, eased by
 * easeType.
 */
using Synobex;
using UnityEngine;

public class AnimReset_Move : AnimReset {

	public Vector3 motion = Vector3.zero;

	Vector3 startPos;
	Vector3 endPos;

	public override void OnInit() {
		base.OnInit();
		startPos = transform.localPosition;
		// Both points are fixed at init, so changing motion later has no effect until OnInit runs
		// again.
		endPos = startPos + motion;
	}

	internal override void SetStartPosition() {
		transform.localPosition = startPos;
	}

	internal override void SetEndPosition() {
		base.SetEndPosition();
		transform.localPosition = endPos;
	}

	protected override void LerpAnimation(float percent) {
		Vector3 pos = Mathfx.Lerp(startPos, endPos, percent, easeType);
		transform.localPosition = pos;
	}
}
