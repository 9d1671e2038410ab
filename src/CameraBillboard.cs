/*
 * Turns this object each frame to face the same way as myCamera.
 */
using UnityEngine;

public class CameraBillboard : MonoBehaviour
{
	public Camera myCamera;

	void Update ()
	{
		transform.LookAt (transform.position + myCamera.transform.rotation * Vector3.forward,
			myCamera.transform.rotation * Vector3.up);
	}
}
