/*
 * Placed on collider objects so that triggers can reach the owning EntityPlayer; ignore defaults
 * to true.
 */
using UnityEngine;

public class DummyEntityPlayer : MonoBehaviour {
	
	public EntityPlayer player;
	
	public bool ignore		= true;
}
