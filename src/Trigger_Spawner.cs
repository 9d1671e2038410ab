using UnityEngine;

/// <summary>
/// When a player enters without moving upward, spawns one object from spawnPool beside the
/// collider, unless too many pooled objects are active.
/// </summary>
public class Trigger_Spawner : Trigger {
	public SpawnPool spawnPool;
	
	public int spawnLimit				= 20;
	
	protected override void TriggerEnterEvent(Collider2D other) {
		int activeTotal		= spawnPool.CalculateActiveTotal();
		// The test is strictly greater, so with a limit of 20 a spawn still happens at 20 active
		// objects.
		if (activeTotal > spawnLimit) {
			return;
		}
		DummyEntityPlayer dummyEntityPlayer	= other.GetComponent<DummyEntityPlayer>();
		if (!dummyEntityPlayer) {
			return;
		}
		float playerVelocityY	= dummyEntityPlayer.player.physic.Velocity.y;
		if (playerVelocityY > 0) {
			return;
		}
		MultipleSpawn(other.transform.position);
	}
	
	private void MultipleSpawn(Vector3 colliderPos) {
		int spawnCount					= 1;
		const float	zDepth	= -0.5f;
		for (int i = 0; i < spawnCount; i++) {
			int factor		= Random.value > 0.5f ? 1 : -1;
			// X is shifted a random amount to the left or right of the collider; y sits 0.5 below
			// it and z is fixed at -0.5.
			float newX		= colliderPos.x + (Random.Range(1, 0.5f)*factor);
			float newBottomY		= colliderPos.y - 0.5f;
			
			Vector3 newPos	= new Vector3(newX, 
			                              newBottomY, 
			                              zDepth);
			spawnPool.Spawn(newPos);
		}
	}
}
