using UnityEngine;

/// <summary>
/// Moves its object from navpoint to navpoint at its speed, round and round, until paused.
/// </summary>
public class MoveToNavpoints : MonoBehaviour
{
	public Transform[] navpoints = new Transform[0];
	public float speed = 1f;

	private int nextNavpoint;
	private bool isPaused;

	void Update() {
		if (isPaused || navpoints.Length == 0) {
			return;
		}
		Vector3 target = navpoints[nextNavpoint].position;
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		if (transform.position == target) {
			nextNavpoint = (nextNavpoint + 1) % navpoints.Length;
		}
	}

	internal void Pause() {
		isPaused = true;
	}
}
