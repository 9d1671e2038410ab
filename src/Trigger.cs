using System;
using UnityEngine;
using Synobex;

/// <summary>
/// A 2D trigger zone. What enters is filtered by the condition (the player, through the
/// DummyEntityPlayer on its colliders; one object; a vertical speed), then fires by its type: once
/// until reset, on every other enter (toggle), or on every enter. It raises TriggerEnter and
/// TriggerLeave, and tracks whether the player is inside.
/// </summary>
public class Trigger : EventSend
{
	public TriggerType triggerType;
	public TriggerCondition condition = TriggerCondition.Player;
	/// <summary>
	/// Only the player's trigger collider counts, the one whose DummyEntityPlayer is not ignored.
	/// </summary>
	public bool onlyUsePlayerYellowTrigger;
	public GameObject specificObject;
	public float velocityY;

	public event Action TriggerEnter;
	public event Action TriggerLeave;

	internal bool _isPlayerInTrigger { get { return playerCollidersInside > 0; } }

	private bool isTriggerActive = true;
	private bool hasFired;
	private bool toggledOn;
	private int playerCollidersInside;

	public override void MyReset()
	{
		base.MyReset();
		hasFired = false;
		toggledOn = false;
	}

	private void Update() {
		MyUpdate();
	}

	protected virtual void MyUpdate() {
	}

	internal void SetTriggerActive(bool value) {
		isTriggerActive = value;
	}

	private void OnTriggerEnter2D(Collider2D other) {
		if (!isTriggerActive || !IsEntityValid(other)) {
			return;
		}
		if (IsPlayer(other)) {
			playerCollidersInside++;
		}
		if (TriggerListener.log) {
			Logger.Info(">> " + name + " entered by " + other.name);
		}
		switch (triggerType) {
			case TriggerType.Once:
				if (hasFired) {
					return;
				}
				hasFired = true;
				break;
			case TriggerType.Toggle:
				toggledOn = !toggledOn;
				if (!toggledOn) {
					return;
				}
				break;
		}
		TriggerEnterEvent(other);
	}

	private void OnTriggerStay2D(Collider2D other) {
		if (isTriggerActive && IsEntityValid(other)) {
			TriggerStay2D(other);
		}
	}

	private void OnTriggerExit2D(Collider2D other) {
		if (!IsEntityValid(other)) {
			return;
		}
		if (IsPlayer(other)) {
			playerCollidersInside = Mathf.Max(0, playerCollidersInside - 1);
		}
		if (TriggerListener.log) {
			Logger.Info("<< " + name + " left by " + other.name);
		}
		TriggerExitEvent(other);
	}

	private static bool IsPlayer(Collider2D other) {
		return other.GetComponent<DummyEntityPlayer>() != null;
	}

	protected virtual bool IsEntityValid(Collider2D other) {
		switch (condition) {
			case TriggerCondition.Player:
				DummyEntityPlayer dummy = other.GetComponent<DummyEntityPlayer>();
				return dummy && (!onlyUsePlayerYellowTrigger || !dummy.ignore);
			case TriggerCondition.SpecificObject:
				return other.gameObject == specificObject;
			case TriggerCondition.VelocityYLessThan:
				return other.attachedRigidbody && other.attachedRigidbody.velocity.y < velocityY;
			case TriggerCondition.VelocityYMoreThan:
				return other.attachedRigidbody && other.attachedRigidbody.velocity.y > velocityY;
			default:
				return true;
		}
	}

	protected virtual void TriggerEnterEvent(Collider2D other) {
		SendTriggerEnterEvent(other);
	}

	protected virtual void TriggerExitEvent(Collider2D other) {
		if (TriggerLeave != null) {
			TriggerLeave();
		}
	}

	protected virtual void TriggerStay2D(Collider2D other) {
	}

	/// <summary>
	/// Raises TriggerEnter; other may be null when the event does not come from a collider.
	/// </summary>
	internal void SendTriggerEnterEvent(Collider2D other) {
		if (TriggerEnter != null) {
			TriggerEnter();
		}
	}
}
