/*
 * Reports whether testMe is among the 2D colliders on layerMask that overlap this object's
 * position, at any depth.
 */
using UnityEngine;

public class TestCollider : MonoBehaviour {

	public Collider2D testMe;
	public LayerMask layerMask;
	internal bool IsColliderInside()
	{
		Collider2D[] colliders = Physics2D.OverlapPointAll(transform.position,layerMask, float.NegativeInfinity,float.PositiveInfinity);

		if (colliders.Length == 0) {
			return false;
		}
		for (int i = 0; i < colliders.Length; i++) {
			if (colliders[i]==testMe) {
				return true;
            }
        }
		return false;
    }
}
