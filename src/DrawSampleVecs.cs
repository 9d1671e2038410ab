/*
 * Draws editor gizmo lines from the object's position that compare its local up, forward and right
 * axes (length 2, full colour) with the world axes (length 1, darker shade of the same colour).
 */
using UnityEngine;

public class DrawSampleVecs : MonoBehaviour {
	
	private void OnDrawGizmos()
	{
		Color debugColor = Color.green;

		DrawHelperAtCenter(transform.up, debugColor, 2.0f);
		// Lowering green by 0.5 gives (0, 0.5, 0), so the world-axis line can be told apart from
		// the local one.
		debugColor.g -= 0.5f;
		DrawHelperAtCenter(Vector3.up, debugColor, 1.0f);
		
		
		debugColor = Color.blue;
		DrawHelperAtCenter(transform.forward, debugColor, 2.0f);
		debugColor.b -= 0.5f;
		DrawHelperAtCenter(Vector3.forward, debugColor, 1.0f);
		
		debugColor = Color.red;
		DrawHelperAtCenter(transform.right, debugColor, 2.0f);
		debugColor.r -= 0.5f;
		DrawHelperAtCenter(Vector3.right, debugColor, 1.0f);
	}


	void DrawHelperAtCenter(Vector3 direction, Color color, float scale)
	{
		Gizmos.color = color;
		var destination = transform.position + direction*scale;

		Gizmos.DrawLine(transform.position, destination);
	}

}
