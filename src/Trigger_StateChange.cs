using UnityEngine;
using Synobex;

/// <summary>
/// Forces the player into newState on every enter and stay callback from a player collider, pausing
/// the linked elevator first when one is set.
/// </summary>
public class Trigger_StateChange : Trigger {
	public AIStateType_Player newState;
	
	public MoveToNavpoints elevator;

	protected override void TriggerStay2D(Collider2D other)
	{
		ProcessEvent(other);
	}
	
	protected override void TriggerEnterEvent(Collider2D other)
	{
		ProcessEvent(other);
	}

	private void ProcessEvent(Collider2D other) {
		DummyEntityPlayer dummyEntityPlayer	= other.GetComponent<DummyEntityPlayer>();
		if (!dummyEntityPlayer) {
			return;
		}
		// The elevator is paused on each callback, not only on the first.
		if (elevator) {
			elevator.Pause();
		}

		IEntityPlayer player		= dummyEntityPlayer.player;
		player.ChangeState((int)newState);
	}
	
	public override void DrawLeGuizmo(){
		guizmoName	= "IconStateChange.png";
		base.DrawLeGuizmo();
	}
}
