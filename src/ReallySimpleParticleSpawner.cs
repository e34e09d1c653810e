using PathologicalGames;
using System.Collections;
using UnityEngine;

public class ReallySimpleParticleSpawner : MonoBehaviour
{
	public string poolName;
	public ParticleSystem prefab;
	public float spawnInterval = 1f;
	private void Start ()
	{
		this.StartCoroutine (this.ParticleSpawner ());
	}

	/// <summary>
	/// Spawns one instance every spawnInterval seconds for as long as the coroutine runs.
	/// </summary>
	private IEnumerator ParticleSpawner ()
	{
		while (true) {
			// poolName must name a pool that already exists in PoolManager.Pools.
			PoolManager.Pools [this.poolName].Spawn (this.prefab, this.transform.position, this.transform.rotation);
			yield return new WaitForSeconds (this.spawnInterval);
		}
	}
}
