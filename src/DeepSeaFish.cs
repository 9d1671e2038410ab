/*
 * Lets a fish bite once per reset, at either the player or the eel. Player contact through its own
 * trigger kills the player. When the eel reaches detectorEel, the eel stops at the fish, and the
 * player dies only if within 3 units; otherwise colliderA is swapped for colliderB. isChewing
 * latches on the first bite, so later triggers and the random blinking are ignored until MyReset
 * restores the idle animations and colliders.
 */
using UnityEngine;
using System.Collections;
using Synobex;

public class DeepSeaFish : ResetMe_CheckPoint {
	public Animation seaFishAnim;
	public Animation blinkAnim;
	public Collider2D eelCollider;
	public Eel eel;
	public Collider2D colliderA;
	public Collider2D colliderB;
	public Trigger detectorEel;
	private EntityPlayer player;
	private bool isChewing;
	private bool _fromEel;
	private float nextblink;

	public override void OnInit() {
		GameObject playerGo = GoRegistry.Find(RegisterUniqueTag.Player);
		player = playerGo.GetComponent<EntityPlayer>();

		// The first blink comes 3 seconds after init.
		nextblink = Time.time + 3.0f;
		detectorEel.TriggerEnter += AttackEel;

		MyReset();
		base.OnInit();
	}

	public override void MyReset() {
		base.MyReset();

		HelperAnimation.PlayAnim(seaFishAnim, 1.0f, "Idle");
		isChewing = false;
		colliderA.gameObject.SetActive(true);
		colliderB.gameObject.SetActive(false);

		HelperAnimation.PlayAnim(blinkAnim, 1.0f, "Idle");
	}

	private void AttackEel() {
		Chew(true);
	}

	void OnTriggerEnter2D(Collider2D other) {
		// The eel's own collider is skipped here because eel hits arrive through detectorEel
		// instead.
		if (eelCollider == other) {
			return;
		}

		if (other.gameObject.layer != Globals.layer_Player) {
			return;
		}

		Chew(false);
	}

	private void Chew(bool fromEel) {
		if (isChewing) {
			return;
		}

		_fromEel = fromEel;
		isChewing = true;

		HelperAnimation.PlayAnim(seaFishAnim, 1.0f, "Attack");
		HelperAnimation.Queue(seaFishAnim, "Chew");
		AudioBridge.PlayFx(AudioPuzzle.cre_deep_fish_atk, transform.position);

		if (fromEel) {
			eel.Stop(transform.position);

			// Example: fish at (0,0,0) and player at (2,2,0) gives a distance of about 2.83, below
			// 3, so the player dies.
			float distance = Vector3.Distance(transform.position, player.physic.GetPlayerPosition());
			if (distance < 3.0f) {
				player.ChangeState(AIStateType_Player.DeathByFish);
			} else {
				colliderA.gameObject.SetActive(false);
				colliderB.gameObject.SetActive(true);
			}
		} else {
			player.ChangeState(AIStateType_Player.DeathByFish);
		}

		HelperAnimation.PlayAnim(blinkAnim, 1.0f, "Close");
	}

	void Update() {
		if (isChewing) {
			return;
		}

		if (Time.time > nextblink) {
			HelperAnimation.PlayAnim(blinkAnim, 1.0f, "Blink");
			// Later blinks come at random gaps of 1 to 5 seconds.
			nextblink = Time.time + Random.Range(1.0f, 5.0f);
		}
	}
}
