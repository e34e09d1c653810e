/*
 * Despawns the object from a named PoolManager pool destroyTime seconds after enabling, in scaled
 * or real time, and can also despawn when disabled. An object that wasn't spawned from that pool
 * is only deactivated. isDespawned stops an activation from despawning twice.
 */
using UnityEngine;
using PathologicalGames;

[AddComponentMenu("ValtaLix/anim/simple Despawn")]
public class DCSimpleDespawn : MonoBehaviour {
	
	public float destroyTime;
	
	public string poolName;
	
	public bool disableToDespawn = false;
	
	public bool isRealTime = false;
	
	float disableTime;
	
	bool isDespawned = false;
	
	public void Quit () {
		if(PathologicalGames.PoolManager.Pools[poolName].IsSpawned(transform))
		{
			if(!isDespawned)
			{
				isDespawned = true;
				PathologicalGames.PoolManager.Pools[poolName].Despawn(transform);
			}
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	public void OnEnable () {
		isDespawned = false;
		// destroyTime 0 sets disableTime to 0, and Update's disableTime > 0 check treats that as
		// no timer.
		if(destroyTime != 0)
		{
			if(isRealTime)
				disableTime = Time.realtimeSinceStartup + destroyTime;
			else
				disableTime = Time.time + destroyTime;
		}
		else
		{
			disableTime = 0;
		}
	}
	
	void OnDisable () {
		// Covers objects turned off by other code. When Quit already despawned, isDespawned skips
		// this step.
		if(disableToDespawn && !isDespawned && PathologicalGames.PoolManager.Pools[poolName].IsSpawned(transform))
		{
			isDespawned = true;
			PathologicalGames.PoolManager.Pools[poolName].Despawn(transform);
		}
	}
	
	void Update () {
		if(isRealTime ? Time.realtimeSinceStartup > disableTime : Time.time > disableTime)
		{
			if(disableTime > 0 && !isDespawned)
			{
				Quit ();
			}
		}
	}
}
