/*
 * Spawns pooled prefabs at random points inside a box collider, on a schedule driven by curves.
 * OnEnable sets the start time and the first spawn time. Update waits until that time passes, then
 * picks the next time and calls Spawn. The interval and the burst size are both read from
 * AnimationCurves at the time elapsed since the start delay ended, plus a random offset.
 */
using UnityEngine;

public class SpawnInCollider : MonoBehaviour
{
    public BoxCollider areaCollider;
    public string poolName;
    public GameObject[] spawnPrefab;
    public AnimationCurve spawnInterval;
    public float spawnIntervalRandomRange;
    public float startDelay;
    public AnimationCurve spawnCount;
    public int spawnCountRandomRange;
    public bool rotateToOutter;
    private float startTime;
    private float nextSpawnTime;

    void OnEnable()
    {
        startTime = Time.time;
        nextSpawnTime = startTime + startDelay;

    }

    float GetNextSpawnTime()
    {
        // The interval is the curve value plus a random offset, clamped to 0 to 10 seconds; for
        // example, a curve value of 2 with range 0.5 gives 1.5 to 2.5 seconds.
        return Time.time + Mathf.Clamp(spawnInterval.Evaluate(Time.time - startTime - startDelay) + Random.Range(-spawnIntervalRandomRange, spawnIntervalRandomRange),0,10);
    }

    void Spawn()
    {
        int spawnOneTime = Mathf.FloorToInt(spawnCount.Evaluate(Time.time - startTime - startDelay));

        // A negative curve value skips the burst before any offset is added. The integer
        // Random.Range below excludes its upper bound, so a range of 2 gives offsets from -2 to 1.
        if(spawnOneTime < 0)
        {
            return;
        }
        
        spawnOneTime = Mathf.Clamp(spawnOneTime + Random.Range(-spawnCountRandomRange, spawnCountRandomRange),0,1000);

        for(int i = 0; i < spawnOneTime; i++)
        {
            Transform child = PoolManagerUtility.Spawn(poolName, spawnPrefab[Random.Range(0,spawnPrefab.Length)],DCUtility.getRandomPosFromCollider(areaCollider),Quaternion.identity,null);
            if(rotateToOutter)
            {
                // The Z angle is taken from this transform toward the spawned object.
                child.localEulerAngles = new Vector3(0,0,TransformExtension.AngleToTarget2D(transform,child));
            }
        }
    }

    void Update()
    {
        if(Time.time > nextSpawnTime)
        {
            nextSpawnTime = GetNextSpawnTime();
            Spawn();
        }
    }
}
