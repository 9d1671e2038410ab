using UnityEngine;

public class BoxCollider2DVerticesLogger : MonoBehaviour
{
	const uint NUM_VERTICES	= 4;

	BoxCollider		boxCollider;

	Vector3[] vertices;

	void Awake ()
	{
		// Reads the 3D BoxCollider on this object.
		boxCollider = (BoxCollider) gameObject.GetComponent(typeof(BoxCollider));

		if(boxCollider == null)
		{
			Logger.Info("Collider not found on " + gameObject.name + ". Ending script.");
			// Disabling stops Update; the array below is still allocated.
			enabled = false;
		}

		vertices				= new Vector3[NUM_VERTICES];
	}

	void Update ()
	{
		var center = boxCollider.center;
		var size = boxCollider.size;

		for (int i = 0; i != NUM_VERTICES; ++i)
		{
			var worldSpaceCorner = size * 0.5f;
			// Bit 1 flips y and bits 0 and 1 differing flip x, so the corners go round the box; with i
			// in 0..3 bit 2 is always 0, so z keeps its sign.
			worldSpaceCorner.Scale(new Vector3(((i ^ (i >> 1)) & 0x1) == 0 ? 1 : -1, (i & 0x2) == 0 ? 1 : -1, (i & 0x4) == 0 ? 1 : -1));
			var localSpacePoint = center + worldSpaceCorner;
			var worldSpacePoint = boxCollider.transform.TransformPoint(localSpacePoint);
			vertices[i] = worldSpacePoint;

			// Joins consecutive corners; the last line below closes the outline.
			if(i>0)	// draw the line
			{
				Debug.DrawLine(vertices[i-1], vertices[i], Color.red);
			}
		}
		Debug.DrawLine(vertices[NUM_VERTICES-1], vertices[0], Color.red);
	}

}
