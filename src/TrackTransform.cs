/*
 * Copies a target transform's position and rotation onto this object every frame, as set by the
 * translation, rotation and onlyX flags.
 */
using UnityEngine;
using Synobex;


public class TrackTransform : MonoBehaviour
{
	public Transform target;
	public bool onlyX = false;

	bool hasTarget = false;

	public bool translation = true;
	public bool rotation	= true;

	////////// PUBLIC //////////

	void Awake()
	{
		// The hasTarget flag is fixed here, so a target assigned after Awake is never followed.
		if(!target)
		{
			hasTarget = false;
			Logger.Warning("No Target set for " + name);
		}
		else
		{
			hasTarget = true;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		MyUpdate();
	} // Update

	void MyUpdate()
	{
		if(!hasTarget) {return;}

		if(translation)
		{
			if(onlyX)
			{
				// Keeps this object's own y and z and takes only x from the target.
				Vector3 p = transform.position;
				p.x = target.transform.position.x;
				transform.position = p;
			}
			else
			{
				transform.position = target.transform.position;
			}
		}

	    if (rotation)
	    {
	        transform.rotation = target.transform.rotation;
	    }
	} // MyUpdate

	////////// PRIVATE /////////


	public void OnDrawGizmos()
	{
	}

}
