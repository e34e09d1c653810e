/*
 * Simulates five rivals in the airgun game, posting their scores to scoreboard entries 1 to 5. On
 * enable it sets up one schedule per rival, but only when StartFlag.isStart is set. Each frame, a
 * rival whose time has passed plays a shot sound, posts its score and is set up again, until its
 * scoreboard entry shows 2 or more shots, or a negative count.
 */
using UnityEngine;

public class SimulationAirgunRival : MonoBehaviour
{
	private float[]  rivalShotTime;
	private float[]  rivalScore;
	private bool[]   rivalShotComplete;

	void OnEnable()
	{
        if(DataClass.Instance == null) return;

        if(StartFlag.isStart)
        {
            rivalShotTime = new float[5];
            rivalScore = new float[5];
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

		// A negative shot count also stops the rival, as the existing comment notes.
		if (gameInfo.scoreboardList[rivalNum + 1].shotCount >= 2 || gameInfo.scoreboardList[rivalNum + 1].shotCount < 0)    // shot count is complete or rank viewing mode 
		{
			rivalShotComplete[rivalNum] = true;
			return;
		}

		// The next shot comes 2 to 3 seconds from now.
		rivalShotTime[rivalNum] = Time.time + Random.Range(2f, 3f);
		// The score keeps one decimal by truncation: a draw of 7.36 becomes 73.6, then 73, then
		// 7.3, so scores run from 5.0 up to 11.0.
		rivalScore[rivalNum] = ( (int)(Random.Range(5f, 11f) * 10) ) * 0.1f ;
	}

	private void UpdateRival(int rivalNum)
	{
		if (!rivalShotComplete[rivalNum])
		{
			if (Time.time > rivalShotTime[rivalNum])
			{
				DCUtility.soundPopVolume("airgunShot", Random.Range(0.1f, 0.7f), Vector3.zero, false);
                DataClass.Instance.gameData.SetRivalScore(rivalScore[rivalNum], rivalNum + 1);
                // SetupRival re-reads the scoreboard after the score is posted and either marks
                // the rival complete or schedules its next shot.
                SetupRival(rivalNum);
			}
		}
	}

	void Update()
	{
		// OnEnable allocates the arrays only when StartFlag.isStart is set.
		if (rivalShotComplete == null) return;
		for (int i=0; i<5; i++)
		{
			UpdateRival(i);	
		}
	}
}
