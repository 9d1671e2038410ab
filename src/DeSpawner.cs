using UnityEngine;

/// <summary>
/// Despawns any Spawnable that enters.
/// </summary>
public class DeSpawner : MonoBehaviour {

	private void OnTriggerEnter2D(Collider2D other) {
		Spawnable libe = other.GetComponent<Spawnable>();
		if (libe) {
			libe.DeSpawn();
		}
	}
}
