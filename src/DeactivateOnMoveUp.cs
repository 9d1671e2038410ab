/*
 * Disables the hurt trigger while this object moves up and enables it while it moves down. It
 * starts disabled, and a frame with no vertical movement keeps the last setting.
 */
using UnityEngine;

public class DeactivateOnMoveUp : MonoBehaviour
{
	public Trigger_HurtPlayer hurtPlayer;
	float lastY;
	void Awake()
	{
		hurtPlayer.disable = true;
		lastY = transform.position.y;
	}

	void Update ()
	{
		if(transform.position.y == lastY) { return;}
		if(transform.position.y > lastY) 	{ hurtPlayer.disable = true;}
		else								{ hurtPlayer.disable = false;}

		lastY = transform.position.y;
	}
}
