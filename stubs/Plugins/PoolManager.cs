// Replacement for PathologicalGames PoolManager (PoolManager.Pools, SpawnPoolsDict, SpawnPool) as the game calls it.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		/// <summary>Every live pool by its poolName.</summary>
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		public delegate void OnCreatedDelegate(SpawnPool pool);

		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();
		readonly Dictionary<string, OnCreatedDelegate> onCreated = new Dictionary<string, OnCreatedDelegate>();

		/// <summary>Throws KeyNotFoundException when no pool has that name.</summary>
		public SpawnPool this[string poolName]
		{
			get { return pools[poolName]; }
		}

		public bool ContainsKey(string poolName)
		{
			return pools.ContainsKey(poolName);
		}

		/// <summary>Makes a new GameObject holding a SpawnPool with this name; it registers itself as it wakes.</summary>
		public SpawnPool Create(string poolName)
		{
			GameObject go = new GameObject(poolName + "Pool");
			go.SetActive(false);
			SpawnPool pool = go.AddComponent<SpawnPool>();
			pool.poolName = poolName;
			go.SetActive(true);
			return pool;
		}

		/// <summary>Forgets the pool at once (a pool of the same name may be made in the same frame) and destroys its GameObject with the instances under it.</summary>
		public void Destroy(string poolName)
		{
			SpawnPool pool;
			if(!pools.TryGetValue(poolName, out pool))
				return;
			pools.Remove(poolName);
			Object.Destroy(pool.gameObject);
		}

		public void DestroyAll()
		{
			foreach(SpawnPool pool in new List<SpawnPool>(pools.Values))
				Object.Destroy(pool.gameObject);
			pools.Clear();
		}

		/// <summary>Runs createdDelegate each time a pool with this name is created.</summary>
		public void AddOnCreatedDelegate(string poolName, OnCreatedDelegate createdDelegate)
		{
			OnCreatedDelegate existing;
			onCreated.TryGetValue(poolName, out existing);
			onCreated[poolName] = existing + createdDelegate;
		}

		internal void Add(SpawnPool pool)
		{
			pools[pool.poolName] = pool;
			OnCreatedDelegate created;
			if(onCreated.TryGetValue(pool.poolName, out created))
				created(pool);
		}

		internal void Remove(SpawnPool pool)
		{
			SpawnPool known;
			if(pools.TryGetValue(pool.poolName, out known) && ReferenceEquals(known, pool))
				pools.Remove(pool.poolName);
		}
	}

	/// <summary>
	/// Spawns instances of prefabs and takes them back. A despawned instance is deactivated, put under the
	/// pool's transform (keeping its world pose) and reused by the next spawn of the same prefab.
	/// Instances hear "OnSpawned" after they are activated and "OnDespawned" before they are deactivated,
	/// each with this pool as the argument.
	/// </summary>
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = string.Empty;

		readonly HashSet<Transform> spawned = new HashSet<Transform>(ReferenceEqualityComparer.Instance);
		readonly Dictionary<GameObject, List<Transform>> despawned = new Dictionary<GameObject, List<Transform>>(ReferenceEqualityComparer.Instance);
		readonly Dictionary<Transform, GameObject> prefabOf = new Dictionary<Transform, GameObject>(ReferenceEqualityComparer.Instance);

		void Awake()
		{
			PoolManager.Pools.Add(this);
		}

		void OnDestroy()
		{
			PoolManager.Pools.Remove(this);
		}

		/// <summary>Spawns under the pool with the prefab's local position and rotation.</summary>
		public Transform Spawn(GameObject prefab)
		{
			return SpawnInstance(prefab, null, false, Vector3.zero, Quaternion.identity);
		}

		/// <summary>Spawns under parent with the prefab's local position and rotation.</summary>
		public Transform Spawn(GameObject prefab, Transform parent)
		{
			return SpawnInstance(prefab, parent, false, Vector3.zero, Quaternion.identity);
		}

		/// <summary>Spawns under the pool at a world position and rotation.</summary>
		public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
		{
			return SpawnInstance(prefab, null, true, pos, rot);
		}

		/// <summary>Spawns under parent at a world position and rotation (the parent's scale applies on top).</summary>
		public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot, Transform parent)
		{
			return SpawnInstance(prefab, parent, true, pos, rot);
		}

		/// <summary>Spawns a particle effect, plays it and despawns it once it is no longer alive.</summary>
		public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
		{
			Transform inst = SpawnInstance(prefab.gameObject, null, true, pos, rot);
			ParticleSystem ps = inst.GetComponent<ParticleSystem>();
			ps.Play(true);
			StartCoroutine(DespawnWhenDead(ps));
			return ps;
		}

		public bool IsSpawned(Transform instance)
		{
			return spawned.Contains(instance);
		}

		public void Despawn(Transform instance)
		{
			if(!spawned.Remove(instance))
			{
				Debug.LogWarning("SpawnPool " + poolName + ": " + instance.name + " was not spawned by this pool.");
				return;
			}
			instance.gameObject.SendMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
			instance.gameObject.SetActive(false);
			instance.SetParent(transform, true);
			Despawned(prefabOf[instance]).Add(instance);
		}

		/// <summary>Despawns after seconds (scaled time), if the instance is still out by then.</summary>
		public void Despawn(Transform instance, float seconds)
		{
			StartCoroutine(DespawnLater(instance, seconds));
		}

		IEnumerator DespawnLater(Transform instance, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			if(IsSpawned(instance))
				Despawn(instance);
		}

		IEnumerator DespawnWhenDead(ParticleSystem ps)
		{
			Transform instance = ps.transform;
			do
				yield return null;
			while(IsSpawned(instance) && ps.IsAlive(true));
			if(IsSpawned(instance))
				Despawn(instance);
		}

		List<Transform> Despawned(GameObject prefab)
		{
			List<Transform> list;
			if(!despawned.TryGetValue(prefab, out list))
			{
				list = new List<Transform>();
				despawned[prefab] = list;
			}
			return list;
		}

		Transform SpawnInstance(GameObject prefab, Transform parent, bool atPose, Vector3 pos, Quaternion rot)
		{
			if(parent == null)
				parent = transform;
			List<Transform> free = Despawned(prefab);
			// Instances destroyed while despawned (with a scene or a parent) are gone for good.
			free.RemoveAll(t => t == null);
			Transform inst;
			if(free.Count > 0)
			{
				inst = free[0];
				free.RemoveAt(0);
			}
			else
			{
				// A new instance wakes where Instantiate puts it, as in Unity.
				inst = atPose ? Instantiate(prefab, pos, rot).transform : Instantiate(prefab, parent).transform;
				prefabOf[inst] = prefab;
			}
			if(atPose)
			{
				inst.SetParent(parent, true);
				inst.position = pos;
				inst.rotation = rot;
			}
			else
			{
				inst.SetParent(parent, false);
				inst.localPosition = prefab.transform.localPosition;
				inst.localRotation = prefab.transform.localRotation;
			}
			spawned.Add(inst);
			inst.gameObject.SetActive(true);
			inst.gameObject.SendMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
			return inst;
		}
	}
}
