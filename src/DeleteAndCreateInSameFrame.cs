using UnityEngine;
using System.Collections;
using PathologicalGames;

public class DeleteAndCreateInSameFrame : MonoBehaviour
{
	public SpawnPool poolPrefab;

	// Use this for initialization
	void Start() {
		StartCoroutine(DoIt());
	}

	private IEnumerator DoIt() {
		while (true) {
			SpawnPool pool = Instantiate(poolPrefab);
			yield return new WaitForSeconds(2f);
			PoolManager.Pools.Destroy(pool.poolName);

			// This second pool keeps no reference, so only the DestroyAll below removes it.
			Instantiate(poolPrefab);
			yield return new WaitForSeconds(2f);

			PoolManager.Pools.DestroyAll();
		}	
	}
}
