using System;
using Synobex;
using UnityEngine;

/// <summary>
/// A crate, box or lift the player can push, pull, ride or climb. A kinematic box is moved by
/// script: each move is told to listeners (EchoMovements repeats it on others).
/// </summary>
public class MovableObject : MonoBehaviour
{
	public MovableType movableType;
	public bool addForceOnJump;
	public bool canGrabLedge;
	public bool playerCanPushWithoutGrab;
	/// <summary>
	/// Cleared by a Transformer_MovableObject where the object may not go left.
	/// </summary>
	public bool canMoveLeft = true;
	/// <summary>
	/// Speed of a kinematic box pushed or pulled by the player.
	/// </summary>
	public float kinematicSpeed = 1.5f;

	internal event Action<float> OnMoveKinematic;

	/// <summary>
	/// Pushes the box the way the player faces, or pulls it the other way, for one step. False
	/// when it may not go that way.
	/// </summary>
	internal bool MoveKinematic(bool push, bool facingRight)
	{
		float dir = push == facingRight ? 1 : -1;
		if (dir < 0 && !canMoveLeft) {
			return false;
		}
		MoveKinematic(dir * kinematicSpeed * Time.deltaTime);
		return true;
	}

	internal void MoveKinematic(float delta)
	{
		transform.position += new Vector3(delta, 0, 0);
		if (OnMoveKinematic != null) {
			OnMoveKinematic(delta);
		}
	}
}
