using UnityEngine;
using Synobex;

/// <summary>
/// Asks the lighthouse for a new ray on every frame in which the player's motion wheel lies between
/// the x positions of minZone and maxZone, inclusive. The player is looked up once in OnInit, and a
/// reset also resets the lighthouse.
/// </summary>
public class Trigger_LightHouse : Trigger {
	public LightHouse lightHouse;
	public Transform minZone;
	public Transform maxZone;

	private EntityPlayer player;

	public override void OnInit()
	{
		base.OnInit();
		player	= GoRegistry.Find(RegisterUniqueTag.PlayerController).GetComponent<EntityPlayer>();
	}

	public override void MyReset()
	{
		base.MyReset();
		lightHouse.MyReset();
	}

	// Update is called once per frame
	void Update () {
		if (IsPlayerInZone()) {
			lightHouse.NewRay();
		}
	}

	private bool IsPlayerInZone() {
		Vector3 playerWheel	= player.motionWheel.position;
		float wheelX		= playerWheel.x;
		if (wheelX < minZone.position.x) {
			return false;
		}
		if (wheelX > maxZone.position.x) {
			return false;
		}
		return true;
	}
}
