/*
 * Runs a timed tween that a checkpoint reset can rewind. StartAnimation records a start time, and
 * Update then has UpdateAnimation turn the elapsed time into a fraction from 0 to 1 for
 * LerpAnimation until the fraction reaches 1. Subclasses supply LerpAnimation and the two snap
 * methods. The base SetEndPosition sets a played flag, so StartAnimation refuses a second run
 * until MyReset clears that flag.
 */
using Synobex;
using UnityEngine;

public class AnimReset : ResetMe_CheckPoint {

	public Synobex.EaseType easeType = EaseType.Linear;
	public Synobex.MovementType movementType;
	/// <summary>
	/// This is the length in seconds of one pass, not a rate. SanitizeInput replaces zero or
	/// negative values with 1.
	/// </summary>
	public float speed = 1;

	public bool autoStartOnReset;

	protected bool isAnimating;
	float timeStartedMoving;
	/// <summary>
	/// When set, MyReset only halts the tween and keeps the current pose and played flag.
	/// </summary>
	internal bool ignoreReset;

	bool animationPlayed;
	bool isGoingReverse;

	public override void OnInit() {
		isAnimating = false;
		animationPlayed = false;
		isGoingReverse = false;
		SanitizeInput();

		if (autoStartOnReset) {
			StartAnimation();
		}
	}

	protected virtual void SanitizeInput() {
		if (speed <= 0) {
			speed = 1f;
		}
	}

	public override void MyReset() {
		isAnimating = false;

		if (!ignoreReset) {
			SetStartPosition();
			animationPlayed = false;
			isGoingReverse = false;

			if (autoStartOnReset) {
				StartAnimation();
			}
		}
	}	

	internal void StartAnimation() {
		if (isAnimating) {
			return;
		}
		if (animationPlayed) {
			return;
		}

		DoItAgain();
	}

	void DoItAgain() {
		isAnimating = true;
		timeStartedMoving = Time.time;
	}

	internal void StopAnimation() {
		if (!isAnimating) {
			return;
		}
		isAnimating = false;
	}

	void Update() {
		if (!isAnimating) {
			return;
		}
		UpdateAnimation();
	}

	protected virtual void UpdateAnimation() {
		// Example: speed 2 with 1.5 seconds elapsed gives 0.75, which becomes 0.25 on a reverse
		// pass.
		float percent = (Time.time - timeStartedMoving) / speed;

		if (percent >= 1f) {
			isAnimating = false;
			AnimationDone();

			// Bounce flips direction and restarts the timer, so it goes back and forth without
			// end. BounceLoop restarts in the same direction. Any other type stops after one pass.
			if (movementType == MovementType.Bounce) {
				// swap dir
				isGoingReverse = !isGoingReverse;
				DoItAgain();
			} else if (movementType == MovementType.BounceLoop) {
				DoItAgain();
			}
		} else {
			if (isGoingReverse) {
				percent = 1 - percent;
			}
			LerpAnimation(percent);
		}
	}

	/// <summary>
	/// Snaps to the exact end of the pass, because the last interpolated frame falls short of 1.
	/// </summary>
	protected virtual void AnimationDone() {
		if (isGoingReverse) {
			SetStartPosition();
		} else {
			SetEndPosition();
		}
	}

	protected virtual void LerpAnimation(float percent) {
	}

	internal virtual void SetStartPosition() {

	}

	internal virtual void SetEndPosition() {
		animationPlayed = true;
	}
}
