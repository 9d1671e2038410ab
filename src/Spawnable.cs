using UnityEngine;

/// <summary>
/// An object of a SpawnPool. The pool calls OnUpdate on it each frame while it is spawned, and
/// takes it back when CheckForDespawn is true, or when DeSpawn is called, unless despawning is
/// prevented.
/// </summary>
public abstract class Spawnable : MonoBehaviour
{
	internal SpawnPool pool;
	bool despawnPrevented;

	internal bool IsActive { get; private set; }

	internal virtual void OnInit() {
	}

	internal virtual void OnPreSpawn() {
	}

	internal virtual void OnSpawn() {
	}

	internal virtual void OnDesSpawn() {
	}

	protected virtual bool CheckForDespawn() {
		return false;
	}

	protected virtual void OnUpdate() {
	}

	internal void PreventDespawn(bool value) {
		despawnPrevented = value;
	}

	internal void SetSpawned() {
		IsActive = true;
	}

	public void DeSpawn() {
		if (!IsActive || despawnPrevented) {
			return;
		}
		IsActive = false;
		OnDesSpawn();
		pool.Reclaim(this);
	}

	internal void PoolUpdate() {
		OnUpdate();
		if (IsActive && CheckForDespawn()) {
			DeSpawn();
		}
	}
}
