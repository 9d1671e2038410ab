/*
 * Abstract base for objects the camera can follow. It supplies position, an optional offset, a
 * camera distance and blend progress, which subclasses drive through the virtual hooks.
 */
using UnityEngine;

public abstract class CameraTarget : MonoBehaviour
{
	public int priority;
	/// <summary>
	/// Static initialization runs before any instance exists, so this starts at -30.
	/// </summary>
	public float cameraDistance = defaultDistance;
	public bool useDefaultDistance;

	internal static readonly float defaultDistance = -30;

	protected float absPercent;
	protected bool reachedTarget = false;
	protected bool reverse = false;

	internal Transform myTransform;

	void Awake ()
	{
		Init ();
	}

	internal virtual void Init ()
	{
		myTransform = transform;
	}

	internal Vector3 GetPosistion ()
	{
		return myTransform.position;
	}

	internal virtual Vector2 GetOffset ()
	{
		return Vector2.zero; 
	}

	/// <summary>
	/// By default this ignores the camera and rig offset and falls back to the parameterless
	/// overload.
	/// </summary>
	internal virtual Vector2 GetOffset (Camera camera, Vector3 offsetRig)
	{
		return GetOffset ();
	}

	internal float GetCameraDistance(){
		if(useDefaultDistance){
			return defaultDistance;
		}
		return cameraDistance;

	}
		
	internal float AbsPercent {
		get { return absPercent; }
	}

	internal bool ReachedTarget {
		get { return reachedTarget; }
	}

	internal virtual void Reset ()
	{
		reachedTarget = false;
		absPercent = 0;
		reverse = false;
	}

	/// <summary>
	/// Marks blending as complete, with absPercent at 1, while Reset sets it back to 0.
	/// </summary>
	internal virtual void SetToDestination ()
	{
		reachedTarget = true;
		absPercent = 1;
		reverse = false;
	}

	internal bool IsReverse ()
	{
		return reverse;
	}

	internal virtual void Reverse (bool isReverse)
	{

	}

	internal virtual void UpdateBlend(Vector3 playerPos){
	}

}
