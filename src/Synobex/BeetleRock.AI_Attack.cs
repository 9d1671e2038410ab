/*
 * Attack state. On entry it plays Attack at double speed, halts the path animation, plays the
 * attack sound, then picks a mode. With a passed object it stays in place and starts the munch
 * sound at once. Otherwise it lunges: moveMe lerps to the player's ground point over 0.3 s, then
 * stays pinned there and the munch starts. Only the non-lunging mode returns to Idle, after 6 s.
 * Any munch sound stops on exit.
 */
using UnityEngine;
using Synobex;

namespace Synobex {
internal class AIState_BeetleRock_Attack : AIState_BeetleRock {
	private bool isAnimating;
	private Vector3 startPos;
	private float timeStarted;
	private bool reachedPlayer;
	private AudioSpawn munchPlayer;

	internal AIState_BeetleRock_Attack(BeetleRock entity) : base(entity, AIStateType_BeetleRock.Attack) {
	}

	protected override void OnEnter() {
		base.OnEnter();
		HelperAnimation.PlayAnim(_entity.animBeetle, 2.0f, "Attack");
		_entity.animPath.Stop();

		AudioBridge.PlayFx(AudioCreatures.cre_beetle_atk, _entity.moveMe);
		// Cleared so OnExit stops only a munch started during this attack.
		munchPlayer = null;

		if (PassedObj != null) {
			AttackFromBodyCollider();
		} else {
			AttackFromFronCollider();
		}
	}

	protected override void OnExit() {
		if (munchPlayer != null) {
			munchPlayer.RequestStop();
		}
	}

	private void AttackFromFronCollider() {
		isAnimating = true;
		startPos = _entity.moveMe.position;
		timeStarted = Time.time;

		Vector3 playerPosition = _entity.player.physic.GetPlayerPosition();
		reachedPlayer = false;
	}

	private void AttackFromBodyCollider() {
		isAnimating = false;
		munchPlayer = AudioBridge.PlayFx(AudioCreatures.cre_beetle_atk_start, _entity.moveMe);
	}

	internal override void Update() {
		if (isAnimating) {
			// Target is the ground below the chest, raised 0.4. When flipped, it shifts 1.6 back
			// along moveMe.right.
			Vector3 playerPosition = _entity.player.physic.GetHighestGroundFrom(_entity.player.physic.GetChestPosition());
			playerPosition.y += 0.4f;

			if (_entity.IsFacingRight()) {
				playerPosition -= _entity.moveMe.right * 1.6f;
			}

			// Example: 0.15 s in gives 0.5, halfway between the start and the target.
			float time = ((Time.time) - timeStarted) / 0.3f;

			if (time >= 1) {
				// The munch sound starts only once, on the first frame of arrival; after that
				// moveMe keeps tracking the target.
				if (reachedPlayer == false) {
					munchPlayer = AudioBridge.PlayFx(AudioCreatures.cre_beetle_atk_start, _entity.moveMe);
					reachedPlayer = true;
				}

				_entity.moveMe.position = playerPosition;
			} else {
				Vector3 posToGo = Vector3.Lerp(startPos, playerPosition, time);
				_entity.moveMe.position = posToGo;
			}

			return;
		}

		if ((Time.time - TimeEnteredState) > 6.0f) {
			Logger.Info("Go Back to idle");
			_entity.fsm.ChangeState(AIStateType_BeetleRock.Idle);
		}
	}
}
}
