/*
 * Each frame, moves one of eight sphere markers, created once in Start, onto each corner of the
 * assigned BoxCollider in world space. It does nothing while no collider is assigned.
 */
using UnityEngine;

public class BoxColliderVerticesLogger : MonoBehaviour
{
	public BoxCollider	boxCollider;
	Transform[] markers;

	void Start ()
	{
		// set up markers
		markers = new Transform[8];
		for(int i=0; i<8; i++)
		{
			markers[i]	= GameObject.CreatePrimitive(PrimitiveType.Sphere).transform;
		}
	}

	void Update ()
	{
		if(boxCollider)
		{
			var center = boxCollider.center;
			var size = boxCollider.size;

			for (int i = 0; i < 8; i ++)
			{
				var worldSpaceCorner = size * 0.5f;
				// Bits 0, 1 and 2 of i pick the signs of x, y and z. For example, i = 5 gives (-,
				// +, -).
				worldSpaceCorner.Scale(new Vector3((i & 0x1) == 0 ? 1 : -1, (i & 0x2) == 0 ? 1 : -1, (i & 0x4) == 0 ? 1 : -1));
				var localSpacePoint = center + worldSpaceCorner;
				var worldSpacePoint = boxCollider.transform.TransformPoint(localSpacePoint);

				markers[i].position	= worldSpacePoint;
			}
		}
	}

}
