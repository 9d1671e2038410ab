/*
 * Walk state with three phases tracked by two flags. Forward plays the path Walk at 0.4 speed
 * until it ends, then the creature idles for 3.5 s. Next it flips beetleCenter, tilts to -10
 * degrees and plays WalkReverse at 0.25 speed. When that ends, it attacks if the player is to the
 * right and within 6 units, else returns to Idle. The walk sound stops on exit.
 */
using UnityEngine;
using Synobex;

namespace Synobex {
internal class AIState_BeetleRock_MoveOnPath : AIState_BeetleRock {
	private AudioSpawn audio_Walk;
	internal bool isMovingForward;
	internal bool isMovingBack;
	private float timeToTurnAround;

	internal AIState_BeetleRock_MoveOnPath(BeetleRock entity) : base(entity, AIStateType_BeetleRock.MoveOnPath) {
	}

	protected override void OnEnter() {
		base.OnEnter();
		HelperAnimation.PlayAnim(_entity.animBeetle, 1.0f, "WalkAgressive");
		HelperAnimation.PlayAnim(_entity.animPath, 0.4f, "Walk");
		audio_Walk = AudioBridge.PlayFx(AudioCreatures.cre_beetle, _entity.moveMe);
		isMovingBack = false;
		isMovingForward = true;
	}

	protected override void OnExit() {
		audio_Walk.RequestStop();
	}

	internal override void Update() {
		if (isMovingForward) {
			if (_entity.animPath.isPlaying == false) {
				HelperAnimation.PlayAnim(_entity.animBeetle, 1.0f, "Idle");
				isMovingForward = false;
				// Pause phase starts here: neither flag is set until the turn time passes.
				timeToTurnAround = Time.time + 3.5f;
			}

			return;
		}

		if (isMovingBack) {
			if (_entity.animPath.isPlaying == false) {
				Vector3 playerPosition = _entity.player.physic.GetPlayerPosition();

				// Player is on the other side of the rock?
				if (playerPosition.x > _entity.transform.position.x) {
					float distance = Vector3.Distance(_entity.transform.position, playerPosition);
					// Example: a player 5 units away on that side triggers an attack, while one 7
					// units away sends the creature back to Idle.
					if (distance < 6.0f) {
						_entity.fsm.ChangeState(AIStateType_BeetleRock.Attack);
						return;
					}
				}

				_entity.fsm.ChangeState(AIStateType_BeetleRock.Idle);
			}

			return;
		}

		if (Time.time > timeToTurnAround) {
			HelperAnimation.PlayAnim(_entity.animBeetle, 1.0f, "Walk");
			HelperAnimation.PlayAnim(_entity.animPath, 0.25f, "WalkReverse");
			_entity.beetleCenter.localScale = new Vector3(-1, 1, 1);
			_entity.beetleCenter.localEulerAngles = new Vector3(0, 0, -10.0f);
			isMovingBack = true;
			return;
		}
	}
}
}
