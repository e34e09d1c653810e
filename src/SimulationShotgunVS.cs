/*
 * Simulates one rival for the shotgun versus match, posting to scoreboard entry 1. Each enable
 * with StartFlag.isStart draws two integer thresholds, which GetRandomScore uses to turn a roll
 * into 0, 1 or 2 hits. Shots come 1 to 2 seconds apart, and the rival stops after 6 shots in
 * normal mode or 2 in shoot-off mode, or when the count is negative.
 */
using UnityEngine;

public class SimulationShotgunVS : MonoBehaviour
{
	private float[]  rivalShotTime;
	private int[]    rivalScore;
	private bool[]   rivalShotComplete;
	private int      highScore;
	private int      score;

	void OnEnable()
	{
        if(DataClass.Instance == null) return;
        if(StartFlag.isStart)
        {
		    rivalShotTime = new float[1];
		    rivalScore = new int[1];
		    rivalShotComplete = new bool[1];

            // The integer Random.Range excludes its maximum, so highScore is 85 to 94 and score is
            // 35 to 59.
            highScore = Random.Range(85, 95);
		    score = Random.Range(35, 60);

            for (int i=0; i<rivalShotTime.Length; i++)
            {
                SetupRival(i);
            }
        }

	}

	private void SetupRival(int rivalNum)
	{
		var gameInfo = DataClass.Instance.gameData;
        
        if(!gameInfo.IsShootOffMode && gameInfo.scoreboardList[rivalNum + 1].shotCount >= 6 ||
           gameInfo.IsShootOffMode && gameInfo.scoreboardList[rivalNum + 1].shotCount >= 2 ||
           gameInfo.scoreboardList[rivalNum + 1].shotCount < 0)    // shot count is complete or rank viewing mode 
        {
            rivalShotComplete[rivalNum] = true;
            return;
        }
		

        rivalShotTime[rivalNum] = Time.time + Random.Range(1f, 2f);
		rivalScore[rivalNum] = GetRandomScore();
	}

	/// <summary>
	/// Rolls a value from 0 to 99. With highScore 90 and score 50, rolls of 91 to 99 give 2, rolls
	/// of 51 to 90 give 1, and rolls of 0 to 50 give 0.
	/// </summary>
	private int GetRandomScore()
	{
		int r = Random.Range(0, 100);
		
		if (r > highScore) return 2;
		else if (r > score) return 1;

		return 0;
	}

	private void UpdateRival(int rivalNum)
	{
		if (!rivalShotComplete[rivalNum])
		{
			if (Time.time > rivalShotTime[rivalNum])
			{
				DCUtility.soundPopVolume("skeetShot", Random.Range(0.5f, 0.7f), Vector3.zero, false);
                DataClass.Instance.gameData.SetRivalScore(rivalScore[rivalNum], rivalNum + 1);
				SetupRival(rivalNum);
			}
		}
	}

    void Update()
    {
        // This skips updates until OnEnable has created the arrays.
        if (rivalShotTime == null) return;
        for (int i=0; i<rivalShotTime.Length; i++)
        {
            UpdateRival(i); 
        }
    }
}
