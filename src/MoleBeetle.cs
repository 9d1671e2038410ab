/*
 * Fires a one-shot lunge when the player's motionWheel is inside the rectangle bounded by
 * minZone/maxZone in x and minZoneY/maxZoneY in y, and the player's head is not under water. Over
 * 0.65 s, moleRoot moves from its start pose toward the player and turns to face them. It stops
 * distanceToHook short of the chest and puts the player into MovingJumpingPivot around pin. Then,
 * 1.4 s after the lunge began, the player is stunned for 2 s. animationTrigered holds the lunge to
 * once until MyReset restores the start pose.
 */
using UnityEngine;
using System.Collections;
using Synobex;

public class MoleBeetle : Trigger {
	private float duration = 0.65f;
	private const float distanceToHook = 4.716756f;
	public Transform moleRoot;
	public Transform robotTarget;
	public Animation beetleAnim;
	public Transform pin;
	public Transform minZone;
	public Transform maxZone;
	public Transform minZoneY;
	public Transform maxZoneY;
	private bool animationTrigered;
	private EntityPlayer player;
	private bool animate;
	private float timeStarted;
	private Vector3 startPosition;
	private float startAngle;
	private bool phase2;

	public override void OnInit() {
		startPosition = moleRoot.position;
		startAngle = moleRoot.eulerAngles.z;

		HelperAnimation.PlayAnim(beetleAnim, 1.0f, "Idle");

		GameObject playerObj = GoRegistry.Find(RegisterUniqueTag.Player);
		player = playerObj.GetComponent<EntityPlayer>();
		phase2 = false;

		base.OnInit();
	}

	public override void MyReset() {
		base.MyReset();

		moleRoot.position = startPosition;
		moleRoot.eulerAngles = new Vector3(0, 0, startAngle);
		HelperAnimation.PlayAnim(beetleAnim, 1.0f, "Idle");

		animate = false;
		animationTrigered = false;
		phase2 = false;
	}

	private void Process() {
		if (animationTrigered == true) {
			return;
		}

		if (player.waterScan.isHeadInWater) {
			return;
		}

		HelperAnimation.PlayAnim(beetleAnim, 1.0f, "Attack");
		HelperAnimation.Queue(beetleAnim, "Idle");
		animationTrigered = true;
		animate = true;
		timeStarted = Time.time;

		AudioBridge.PlayFx(AudioCreatures.cre_mole_beetle_attack, moleRoot.position);
	}

	protected override void MyUpdate() {
		base.MyUpdate();

		if (IsPlayerInZone()) {
			Process();
		}

		if (phase2) {
			// Timed from timeStarted, not from landing, so the stun comes 0.75 s after the 0.65 s
			// lunge ends.
			if (Time.time > timeStarted + 1.4f) {
				phase2 = false;
				player.ChangeState(AIStateType_Player.Stunned, 2.0f);
				AudioBridge.PlayFx(AudioRobot.rob_rolling_obstacle_activated, player.motionWheel.position);
			}
		}

		if (!animate) {
			return;
		}

		// Example: 0.325 s after the start, progress is 0.325 / 0.65 = 0.5.
		float animationProgress = ((Time.time) - timeStarted) / duration;

		Vector3 playerPosition = player.chest.position;
		Vector3 rootPosition = moleRoot.position;
		float angleRestart = HelperAngles.GetAngleAtan(playerPosition, rootPosition);
		float distanceToPlayer = Vector3.Distance(rootPosition, playerPosition);
		Vector3 dir = playerPosition - rootPosition;
		// Recomputed every frame from the current root and chest, so the end point follows a
		// moving player. Example: player 10 units away gives an end point 10 - 4.716756 ≈ 5.28
		// units along the direction.
		Vector3 endPositionAlignedWithPlayerLocation = rootPosition + dir.normalized * (distanceToPlayer - distanceToHook);
		Transform t = moleRoot;

		if (animationProgress >= 1.0f) {
			t.eulerAngles = new Vector3(0, 0, angleRestart);
			t.position = endPositionAlignedWithPlayerLocation;
			animate = false;
			phase2 = true;

			player.ChangeState(AIStateType_Player.MovingJumpingPivot, pin.transform);
			return;
		}

		// The lerps start from the saved startPosition and startAngle, not the current pose, so
		// progress maps straight onto the path.
		float curAngleY = Mathf.LerpAngle(startAngle, angleRestart, animationProgress);
		t.eulerAngles = new Vector3(0, 0, curAngleY);

		Vector3 pos = Vector3.Lerp(startPosition, endPositionAlignedWithPlayerLocation, animationProgress);
		t.position = pos;
	}

	bool IsPlayerInZone() {
		Vector3 v = player.motionWheel.position;
		float px = v.x;

		// Bounds are inclusive: a position exactly on an edge counts as inside.
		if (px < minZone.position.x) {
			return false;
		}

		if (px > maxZone.position.x) {
			return false;
		}

		float py = v.y;

		if (py < minZoneY.position.y) {
			return false;
		}

		if (py > maxZoneY.position.y) {
			return false;
		}

		return true;
	}
}
