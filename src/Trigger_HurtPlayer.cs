/*
 * A trap trigger that switches an entering or staying player into the hurt state that matches
 * hurtType. OnInit forces it to reset always, to fire on every entry and to accept only players,
 * and it drops any checkpoint link. Both the enter and the stay callbacks call ProcessEvent, so
 * the hurt is applied again on each stay callback while the player remains inside, unless disable
 * is set.
 */
using UnityEngine;

public class Trigger_HurtPlayer : Trigger {
	public Synobex.HurtType hurtType;

	internal bool disable;
	
	public override void OnInit()
	{
		base.OnInit();
		checkpoint		= null;
		resetType		= ResetMe_CheckPoint.ResetType.Always;
		triggerType		= Synobex.TriggerType.OnEveryEnter;
		condition		= Synobex.TriggerCondition.Player;
	}


	protected override void TriggerStay2D(Collider2D other)
	{
		ProcessEvent(other);
	}

	protected override void TriggerEnterEvent(Collider2D other)
	{
		base.TriggerEnterEvent(other);
		ProcessEvent(other);
	}

	private void ProcessEvent(Collider2D other) {
		if (disable) {
			return;
		}
		DummyEntityPlayer dummyEntityPlayer	= other.GetComponent<DummyEntityPlayer>();
		if (!dummyEntityPlayer) {
			return;
		}

		EntityPlayer player			= dummyEntityPlayer.player;

		// A hurtType with no case here leaves the player unchanged. The argument passed varies:
		// the trigger's Collider2D for pin, moving-line pin and both electricity kinds; nothing
		// for explode, laser and lighthouse; and this trigger for the rest.
		switch (hurtType) {
			case Synobex.HurtType.Pin:
				// Pin is the only case that uses ForceChangeState rather than ChangeState.
				player.ForceChangeState((int)Synobex.AIStateType_PlayerHurt.HPin, GetComponent<Collider2D>());
				break;

			case Synobex.HurtType.Explode:
				player.ChangeState((int)Synobex.AIStateType_PlayerHurt.HExplode);
				break;

			case Synobex.HurtType.Ragdoll:
				player.ChangeState((int)Synobex.AIStateType_PlayerHurt.Ragdoll, this);
				break;
			
			case Synobex.HurtType.Crunch:
				player.ChangeState((int)Synobex.AIStateType_PlayerHurt.Crunch, this);
				break;
			
			case Synobex.HurtType.Electricity:
				player.ChangeState((int)Synobex.AIStateType_PlayerHurt.Electricity, GetComponent<Collider2D>());
				break;
			
			case Synobex.HurtType.MudFlats:
				player.ChangeState((int)Synobex.AIStateType_PlayerHurt.MudFlat, this);
				break;

			case Synobex.HurtType.Disassemble:
				player.ChangeState((int)Synobex.AIStateType_PlayerHurt.Disassemble, this);
				break;
				
			case Synobex.HurtType.FreeFall:
				player.ChangeState((int)Synobex.AIStateType_PlayerHurt.SunRay, this);
				break;
				
			case Synobex.HurtType.Glued:
				player.ChangeState((int)Synobex.AIStateType_PlayerHurt.Tar, this);
				break;

			case Synobex.HurtType.MovingLinePin:
				player.ChangeState((int)Synobex.AIStateType_PlayerHurt.HPin_MovingLine, GetComponent<Collider2D>());
				break;
				
			case Synobex.HurtType.FreeFall_Forever:
				player.ChangeState((int)Synobex.AIStateType_PlayerHurt.Nuke, this);
				break;
				
			case Synobex.HurtType.Lava:
				player.ChangeState((int)Synobex.AIStateType_PlayerHurt.Lava, this);
				break;
							
			case Synobex.HurtType.Dematerialize:
				player.ChangeState((int)Synobex.AIStateType_PlayerHurt.Dematerialize, this);
				break;
			
			case Synobex.HurtType.BlueElectricity:
				player.ChangeState((int)Synobex.AIStateType_PlayerHurt.BlueElectricity, GetComponent<Collider2D>());
				break;
			
			case Synobex.HurtType.Laser:
				player.ChangeState((int)Synobex.AIStateType_PlayerHurt.Laser);
				break;

			case Synobex.HurtType.Lighthouse: {
				player.ChangeState((int)Synobex.AIStateType_PlayerHurt.Lighthouse);
				break;
			}
			case Synobex.HurtType.BombSelfDestruct:
				// The bomb hurts only while the parent's Animation is playing; if the parent has
				// no Animation component, the hurt still applies.
				Animation bombActivated	= transform.parent.GetComponent<Animation>();
				if (bombActivated && !bombActivated.isPlaying) {
					return;
				}
				player.ChangeState((int)Synobex.AIStateType_PlayerHurt.BombSelfDestruct, this);
				break;
		}
	}

	/// <summary>
	/// Sets the trap icon before the base class draws the gizmo.
	/// </summary>
	public override void DrawLeGuizmo(){
		guizmoName	= "IconTrap.png";
		base.DrawLeGuizmo();
	}
}
