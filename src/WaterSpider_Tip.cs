/*
 * Calls PlayerOnTip on the linked WaterSpider when a collider on the player layer enters this
 * trigger.
 */
using UnityEngine;
using Synobex;

public class WaterSpider_Tip : MonoBehaviour
{
	public WaterSpider waterSpider;
	public Collider2D condition;
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.layer == Globals.layer_Player)
		{
			waterSpider.PlayerOnTip();
		}
	} // OnTriggerEnter2D

}
