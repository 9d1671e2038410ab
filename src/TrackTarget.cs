/*
 * Each frame, moves this object to the position of the object registered under targetTag. It looks
 * the target up again whenever the cached one is missing or destroyed.
 */
using Synobex;
using UnityEngine;

public class TrackTarget : MonoBehaviour
{
    public RegisterUniqueTag targetTag;
	Transform target;

	void Update()
	{
        if (!target)
        {
            GameObject go = GoRegistry.Find(targetTag);

            // While nothing is registered under the tag, the object stays where it is and the
            // lookup is retried on the next frame.
            if (!go) { return; } // not found
            else
            {
                target = go.transform;
            }
        }

        transform.position = target.position;
    } // Update
}
