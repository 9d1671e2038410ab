/*
 * Mirrors one MovableObject's kinematic moves onto others. Awake subscribes OnMove to the source's
 * OnMoveKinematic event, and OnMove forwards each delta to every target, negating it where the
 * matching inverse entry is true.
 */
using UnityEngine;

public class EchoMovements : MonoBehaviour {

	public MovableObject from;
	public MovableObject[] to;
	public bool[] inverse;
	
	private bool activate;
	private void Awake() {
		activate	= false;
		if(!from) {
			return;
		}
		from.OnMoveKinematic	+= OnMove;
		if (to.Length == 0) {
			return;
		}
		activate	= true;
	}
	
	private void OnMove(float delta) {
		if (!activate) {
			return;
		}
		for (int i = 0; i < to.Length; i++) {
			// inverse is indexed in step with to, so it must be at least as long as to.
			int dir	= inverse[i] ? -1 : 1;
			to[i].MoveKinematic(delta * dir);
		}
	}
	
	private void OnDrawGizmos() {
		Gizmos.DrawIcon(transform.position, "EchoMovement.png", false);
		if (from) {
			Debug.DrawLine(transform.position, from.transform.position, Color.black);
			if (to.Length != 0) {
				for (int i = 0; i < to.Length; i++) {
					Debug.DrawLine(transform.position, to[i].transform.position, Color.blue);
				}
			}
		}
	}
}
