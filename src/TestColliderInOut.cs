/*
 * Logs the name of each 2D collider entering or leaving this object's trigger.
 */
using UnityEngine;

public class TestColliderInOut : MonoBehaviour {
    void OnTriggerEnter2D(Collider2D other) {
        Logger.Info(">> IN "+other.name);
    }
    void OnTriggerExit2D(Collider2D other) {
        Logger.Info("<< OUT " + other.name);
    }
}
