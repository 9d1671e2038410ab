using Synobex;
using UnityEngine;

public class TrackTarget_AudioSource : MonoBehaviour
{
	public RegisterUniqueTag targetTag;
	Transform target;

	bool isTracking = false;

	/// <summary>
	/// Parking spot far above the scene while not tracking.
	/// </summary>
	readonly Vector3 hideMePos = new Vector3(0, 2000, 0);

	void Awake()
	{
		transform.position = hideMePos;
	}

	/// <summary>
	/// Turning tracking off parks the object at once; turning it on takes effect on the next
	/// Update.
	/// </summary>
	internal void DoTracking(bool value)
	{
		isTracking = value;
		if(!isTracking)
		{
			transform.position = hideMePos;
		}
	}


	void Update()
	{
		if(!isTracking) {return;}

        // The lookup runs until a target is found, and again once that target is destroyed.
        if(!target)
        {
            GameObject go = GoRegistry.Find(targetTag);

            if (!go) { return; } // not found
            else
            {
                target = go.transform;
            }
        }

        transform.position = target.position;
    } // Update
}
