/*
 * Tweens local scale from its initial value to that value multiplied axis by axis by scale.
 */
using Synobex;
using UnityEngine;

public class AnimReset_Scale : AnimReset {

	public Vector3 scale = Vector3.one;

	Vector3 startScale;
	Vector3 endScale;

	public override void OnInit() {
		base.OnInit();
		startScale = transform.localScale;
		endScale = startScale;
		// Example: a start of (2,2,1) and a scale of (0.5,3,1) give an end of (1,6,1). A zero
		// component collapses that axis at the end of the tween.
		endScale.x *= scale.x;
		endScale.y *= scale.y;
		endScale.z *= scale.z;
	}

	internal override void SetStartPosition() {
		transform.localScale = startScale;
	}

	internal override void SetEndPosition() {
		base.SetEndPosition();
		transform.localScale = endScale;
	}

	protected override void LerpAnimation(float percent) {
		Vector3 newScale = Mathfx.Lerp(startScale, endScale, percent, easeType);
		transform.localScale = newScale;
	}
}
