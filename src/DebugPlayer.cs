/*
 * Shows the player's current and previous state machine states in a GUIText on the same object,
 * refreshed each frame once Awake has found the controller object.
 */
using UnityEngine;

public class DebugPlayer : MonoBehaviour {

	EntityPlayer player;

	GUIText uiText;

	void Awake()
	{
		GameObject objPlayer = GameObject.Find("_CharacterController");
		
		if (!objPlayer)
		{
			return;
		}

		player = objPlayer.GetComponent<EntityPlayer>();
		uiText = GetComponent<GUIText>();
	}
	
	
	void Update()
	{
		UpdatePlayerData();
	}
	
	
	void UpdatePlayerData()
	{
		// Does nothing when Awake found no controller object or it had no EntityPlayer component.
		if (!player)
		{
			return;
		}
		
		uiText.text =
		"STATES\r\n" +
			"Current: " + player.fsm.GetCurrentState().ID + "\r\n" +
			"Previous: " + player.fsm.GetPreviousState() + "\r\n";
	}
}
