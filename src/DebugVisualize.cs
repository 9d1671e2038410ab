/*
 * Places a sphere primitive, scaled to a tenth of a unit, at a world position as a debug marker.
 */
using UnityEngine;

class DebugVisualize
{
	internal static void CreateSphere(Vector3 position)
	{
		GameObject marker = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		marker.name = "Debug_" + 1;
		marker.transform.position = position;
		marker.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
	}
}
