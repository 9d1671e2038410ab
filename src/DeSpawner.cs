/*
 * Despawns any Spawnable whose collider enters this object's 2D trigger.
 */
using UnityEngine;

public class DeSpawner : MonoBehaviour {

	private void OnTriggerEnter2D(Collider2D other) {
		Spawnable spawnable = other.GetComponent<Spawnable>();
		if (spawnable) {
			spawnable.DeSpawn();
		}
	}
}
