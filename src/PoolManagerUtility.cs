using UnityEngine;
using PathologicalGames;

/// <summary>
/// Spawns and despawns through PoolManager by pool name. An empty pool name means no pool: the
/// prefab is simply instantiated, and despawning destroys the object.
/// </summary>
public static class PoolManagerUtility
{
	/// <summary>
	/// The parent is the first object carrying parentTag (it throws if none does); an empty tag
	/// gives no parent. The instance keeps the prefab's local pose under the parent.
	/// </summary>
	public static Transform Spawn(string poolName, GameObject prefab, string parentTag)
	{
		Transform parent = string.IsNullOrEmpty(parentTag) ? null : GameObject.FindGameObjectWithTag(parentTag).transform;
		if(string.IsNullOrEmpty(poolName))
		{
			GameObject instance = GameObject.Instantiate(prefab);
			if(parent != null)
			{
				DCUtility.setToChild(instance, parent.gameObject, true);
			}
			return instance.transform;
		}
		return GetPool(poolName).Spawn(prefab, parent);
	}

	/// <summary>
	/// pos and rot are world values, kept when a parent is given.
	/// </summary>
	public static Transform Spawn(string poolName, GameObject prefab, Vector3 pos, Quaternion rot, Transform parent)
	{
		if(string.IsNullOrEmpty(poolName))
		{
			GameObject instance = GameObject.Instantiate(prefab, pos, rot);
			if(parent != null)
			{
				instance.transform.SetParent(parent, true);
			}
			return instance.transform;
		}
		return GetPool(poolName).Spawn(prefab, pos, rot, parent);
	}

	public static void Despawn(string poolName, Transform instance)
	{
		Despawn(poolName, instance, true);
	}

	/// <summary>
	/// Returns the instance to its pool when that pool spawned it. Anything else is destroyed, or,
	/// with destroyIfNotSpawned false, only deactivated.
	/// </summary>
	public static void Despawn(string poolName, Transform instance, bool destroyIfNotSpawned)
	{
		if(!string.IsNullOrEmpty(poolName) && PoolManager.Pools.ContainsKey(poolName) && PoolManager.Pools[poolName].IsSpawned(instance))
		{
			PoolManager.Pools[poolName].Despawn(instance);
		}
		else if(destroyIfNotSpawned)
		{
			Object.Destroy(instance.gameObject);
		}
		else
		{
			instance.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Creates the pool on first use, as DCActionInAnim does.
	/// </summary>
	static SpawnPool GetPool(string poolName)
	{
		if(!PoolManager.Pools.ContainsKey(poolName))
		{
			PoolManager.Pools.Create(poolName);
		}
		return PoolManager.Pools[poolName];
	}
}
