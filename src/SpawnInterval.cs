/*
 * Spawns waves of pooled entities at random points in a box collider, using a coroutine. Each of
 * the repeatCount waves spawns numOfItem entities, one every intervalOfSpawn seconds. The
 * coroutine waits repeatInterval between waves, but not after the last one.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class SpawnInterval : MonoBehaviour 
{
    public int numOfItem;
    public float startDelay;
    public float intervalOfSpawn;
    public int repeatCount;
    public float repeatInterval;
    public BoxCollider spawnArea;
    public GameObject[] spawnEntity;
    public string spawnPoolName;

    void OnEnable()
    {
        // An enable before 0.5 seconds of game time starts nothing. A later enable restarts the
        // sequence from the beginning.
        if(Time.time >= 0.5f)
        {
            StopAllCoroutines();
            StartCoroutine(SpawnUpdate());
        }
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator SpawnUpdate()
    {
        // Waits one frame before the start delay begins.
        yield return null;
        yield return new WaitForSeconds(startDelay);

        for(int r = 0; r < repeatCount;r++)
        {
            for(int i = 0; i < numOfItem; i++)
            {
                Vector3 spawnPos = DCUtility.getRandomPosFromCollider(spawnArea);
                PoolManager.Pools[spawnPoolName].Spawn(spawnEntity[Random.Range(0,spawnEntity.Length)],spawnPos,Quaternion.identity);
                
                yield return new WaitForSeconds(intervalOfSpawn);
            }
            if(r < repeatCount - 1)
            {
                yield return new WaitForSeconds(repeatInterval);
            }

        }
    }
}
