using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A pool of copies of one Spawnable prefab, made at MyInit and grown when all are out. Spawn
/// places one and activates it; a despawned one is hidden back under the pool.
/// </summary>
public class SpawnPool : MonoBehaviour
{
	public Spawnable prefab;
	public int preloadCount = 8;

	readonly List<Spawnable> items = new List<Spawnable>();
	bool initialized;

	internal void MyInit() {
		if (initialized) {
			return;
		}
		initialized = true;
		for (int i = 0; i < preloadCount; i++) {
			Create();
		}
	}

	Spawnable Create() {
		Spawnable item = Instantiate(prefab);
		item.name = prefab.name + "_" + items.Count;
		item.gameObject.SetActive(false);
		item.transform.SetParent(transform);
		item.pool = this;
		items.Add(item);
		item.OnInit();
		return item;
	}

	internal Spawnable Spawn(Vector3 position) {
		MyInit();
		Spawnable item = items.FirstOrDefault(i => !i.IsActive) ?? Create();
		item.transform.SetParent(transform);
		item.transform.position = position;
		item.OnPreSpawn();
		item.SetSpawned();
		item.gameObject.SetActive(true);
		item.OnSpawn();
		return item;
	}

	internal void Reclaim(Spawnable item) {
		item.gameObject.SetActive(false);
		item.transform.SetParent(transform);
	}

	internal List<Spawnable> GetSpawnedObjects() {
		return items.Where(i => i.IsActive).ToList();
	}

	internal int CalculateActiveTotal() {
		return items.Count(i => i.IsActive);
	}

	/// <summary>
	/// Takes every spawned object back, those held from despawning too.
	/// </summary>
	internal void MyReset() {
		foreach (Spawnable item in GetSpawnedObjects()) {
			item.PreventDespawn(false);
			item.DeSpawn();
		}
	}

	void Update() {
		foreach (Spawnable item in items.ToArray()) {
			if (item.IsActive) {
				item.PoolUpdate();
			}
		}
	}
}
