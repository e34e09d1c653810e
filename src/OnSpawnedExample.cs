using UnityEngine;

/// <summary>
/// Handlers for the OnSpawned and OnDespawned messages from a PathologicalGames SpawnPool, each
/// logging this object's name and the pool's name.
/// </summary>
public class OnSpawnedExample : MonoBehaviour
{
	void OnSpawned( PathologicalGames.SpawnPool pool )
	{
		Debug.Log (string.Format("OnSpawnedExample | OnSpawned running for '{0}' in pool '{1}'.", this.name, pool.poolName));
	}

	void OnDespawned( PathologicalGames.SpawnPool pool )
	{
		Debug.Log (string.Format("OnSpawnedExample | OnDespawned unning for '{0}' in pool '{1}'.", this.name, pool.poolName));
	}
}
