/*
 * Simulates five shotgun rivals, posting to scoreboard entries 1 to 5. Each rival shoots every 1
 * to 2 seconds and posts 1 for a hit or 0 for a miss, until its entry shows 4 or more shots or a
 * negative count. Arrays are created on enable only when StartFlag.isStart is set.
 */
using UnityEngine;

public class SimulationShotgunRival : MonoBehaviour
{
	private float[]  rivalShotTime;
	private int[]    rivalScore;
	private bool[]   rivalShotComplete;

	void OnEnable()
	{
        if(DataClass.Instance == null) return;

        if(StartFlag.isStart)
        {
		    rivalShotTime = new float[5];
		    rivalScore = new int[5];
		    rivalShotComplete = new bool[5];
            for (int i=0; i<rivalShotTime.Length; i++)
            {
                SetupRival(i);
            }
        }
	}

	private void SetupRival(int rivalNum)
	{
		var gameInfo = DataClass.Instance.gameData;
		if (gameInfo.scoreboardList[rivalNum + 1].shotCount >= 4 || gameInfo.scoreboardList[rivalNum + 1].shotCount < 0)    // shot count is complete or rank viewing mode 
		{
			rivalShotComplete[rivalNum] = true;
			return;
		}

		rivalShotTime[rivalNum] = Time.time + Random.Range(1f, 2f);
		// The integer Random.Range(0, 10) gives 0 to 9, and the values 4 to 9 count as hits, which
		// is 6 chances in 10.
		rivalScore[rivalNum] = Random.Range(0, 10) > 3 ? 1: 0;	//60%
	}

	private void UpdateRival(int rivalNum)
	{
		if (!rivalShotComplete[rivalNum])
		{
			if (Time.time > rivalShotTime[rivalNum])
			{
                DCUtility.soundPopVolume("skeetShot", Random.Range(0.1f, 0.7f), Vector3.zero, false);
                DataClass.Instance.gameData.SetRivalScore(rivalScore[rivalNum], rivalNum + 1);
				SetupRival(rivalNum);
			}
		}
	}

	void Update()
	{
		// This skips updates until OnEnable has created the arrays.
		if (rivalShotComplete == null) return;
		for (int i=0; i<5; i++)
		{
			UpdateRival(i);	
		}
	}
}
