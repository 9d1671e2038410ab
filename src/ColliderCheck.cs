/*
 * Sets isInCollider true when any 2D collision begins and false when any collision ends, and logs
 * each change.
 */
using UnityEngine;

public class ColliderCheck : MonoBehaviour {
	internal bool isInCollider = false;
	void OnCollisionEnter2D(Collision2D coll) {        
		Logger.Info("TRUE");
		isInCollider = true;
    }
	void OnCollisionExit2D(Collision2D coll) {        
		Logger.Info("FALSE");
		isInCollider = false;
    }
	void OnCollisionStay2D(Collision2D coll) {        
		
    }
}
