using UnityEngine;
using Synobex;

/// <summary>
/// The game camera: follows its target smoothly, keeping its own depth, or an alternative target
/// while one is set. It stops following when told to (the player falling out of the world) until
/// told to start again. Its CameraShake sits on a child.
/// </summary>
public class SmoothCamera2DXtremeLiteRad : MonoBehaviour, ICamera
{
	public Transform target;
	public Vector2 offset = new Vector2(0, 1.5f);
	public float smoothTime = .25f;
	public CameraShake cameraShake;

	private Transform altTarget;
	private bool following = true;
	private Vector3 velocity;

	void Awake()
	{
		GoRegistry.Register(RegisterUniqueTag.GameCamera, gameObject);
	}

	void LateUpdate()
	{
		Transform follow = altTarget ? altTarget : target;
		if (!following || !follow) {
			return;
		}
		Vector3 goal = new Vector3(follow.position.x + offset.x, follow.position.y + offset.y, transform.position.z);
		transform.position = Vector3.SmoothDamp(transform.position, goal, ref velocity, smoothTime);
	}

	public void StopFollowing()
	{
		following = false;
	}

	internal void StartFollowing()
	{
		following = true;
	}

	internal void SetAltTarget(Transform alt)
	{
		altTarget = alt;
	}

	internal void RemoveAltTarget()
	{
		altTarget = null;
	}
}
