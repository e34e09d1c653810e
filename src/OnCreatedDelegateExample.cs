/*
 * Registers RunMe with PoolManager so that it logs the pool's name once the pool named by poolName
 * is created.
 */
using UnityEngine;
using PathologicalGames;

public class OnCreatedDelegateExample : MonoBehaviour
{
	public string poolName = "Shapes";

	void Awake()
	{
		PoolManager.Pools.AddOnCreatedDelegate (this.poolName, new SpawnPoolsDict.OnCreatedDelegate (this.RunMe));
	}

	public void RunMe(SpawnPool pool)
	{
		Debug.Log ("OnCreatedDelegateExample RunMe ran for pool "+pool.poolName);
	}
}
