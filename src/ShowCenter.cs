/*
 * Draws a small green wire sphere at the object's position as a scene gizmo.
 */
using UnityEngine;


public class ShowCenter : MonoBehaviour
{
	public void OnDrawGizmos()
	{
		Gizmos.color	= Color.green;
		Gizmos.DrawWireSphere(transform.position, 0.05f);
	}

}
