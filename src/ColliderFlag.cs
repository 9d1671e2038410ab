/*
 * Counts how often a qualifying 2D collider enters this object's trigger, and MyReset sets the
 * count back to zero. A collider qualifies through three separately enabled tests: the
 * Globals.layer_Player layer, the Globals.layer_Dynamic layer, or being the assigned
 * conditionCollider. The editor gizmo shows a lowered flag until the first entry and a raised flag
 * after it.
 */
using UnityEngine;
using Synobex;

public class ColliderFlag : AResetMe {

	public bool player = true;
	public bool anyCollider = false;
	public bool specificCollider = false;
	public Collider2D conditionCollider;
	internal int numberOfTimeEntered = 0;

	#region implemented abstract members of AResetMe

	public override void MyReset ()
	{
		numberOfTimeEntered = 0;
    }

    #endregion

    void OnTriggerEnter2D(Collider2D other) {
		if (IsValidCollider (other)) {
			numberOfTimeEntered++;
        }
    }

	bool IsValidCollider(Collider2D other)
	{
		if (player) {
			if (other.gameObject.layer == Globals.layer_Player) {
				return true;
            }
        }
		if (anyCollider) {
			if (other.gameObject.layer == Globals.layer_Dynamic) {
				return true;
            }
        }
		// The && means conditionCollider is read only when specificCollider is on.
		if (specificCollider && other.GetInstanceID() == conditionCollider.GetInstanceID()) {
			return true;
        }
		return false;
    }

	public override void DrawLeGuizmo ()
	{
		base.DrawLeGuizmo ();
		if (numberOfTimeEntered == 0) {
			Gizmos.DrawIcon (transform.position, "IconFlagDown.png", false);
		} else {
			Gizmos.DrawIcon (transform.position, "IconFlagUp.png", false);
		}
	}
}
