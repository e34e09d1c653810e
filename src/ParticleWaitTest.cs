/*
 * Spawns the prefab from the named pool, at the prefab's own position and rotation, in an endless
 * loop: after each interval it spawns an emitter and checks every 3 seconds until it is no longer
 * alive. It then spawns one with a 2-second timed despawn and, 2 seconds later, another that stays
 * spawned.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ParticleWaitTest : MonoBehaviour 
{
	public string particlesPoolName;
	
	public ParticleSystem particleSystemPrefab;
	
	public float spawnInterval = .25f;
	
	
	protected IEnumerator Start()
	{
		SpawnPool particlesPool = PoolManager.Pools[this.particlesPoolName];
		
		ParticleSystem prefab = this.particleSystemPrefab;
		Vector3 prefabXform = this.particleSystemPrefab.transform.position;
		Quaternion prefabRot = this.particleSystemPrefab.transform.rotation;
		
		while (true)
		{
			yield return new WaitForSeconds(this.spawnInterval);
			
			ParticleSystem emitter = particlesPool.Spawn(prefab, prefabXform, prefabRot);
			
			while (emitter.IsAlive(true))
			{
				yield return new WaitForSeconds(3f);
			} 
			
			ParticleSystem inst = particlesPool.Spawn(prefab, prefabXform, prefabRot);
			particlesPool.Despawn(inst.transform, 2f);
			yield return new WaitForSeconds(2f);
			particlesPool.Spawn(prefab, prefabXform, prefabRot);
		}
	}
}
