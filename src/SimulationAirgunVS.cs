/*
 * Simulates a single rival for the airgun versus match, posting to scoreboard entry 1. Each enable
 * with StartFlag.isStart picks a baseline from 7 to 9 that sets this rival's lowest score. Shots
 * come 2 to 8 seconds apart, and the rival stops after 2 shots in shoot-off mode or 6 shots
 * otherwise, or when the count is negative.
 */
using UnityEngine;

public class SimulationAirgunVS : MonoBehaviour
{
	private float[]  rivalShotTime;
	private float[]  rivalScore;
	private bool[]   rivalShotComplete;
    private float    nomalScore;

	void OnEnable()
	{
        if(DataClass.Instance == null) return;
        if(StartFlag.isStart)
        {
            rivalShotTime = new float[1];
            rivalScore = new float[1];
            rivalShotComplete = new bool[1];
            // The baseline is drawn once per enable, so a rival stays weak or strong for the whole
            // match.
            nomalScore = UnityEngine.Random.Range(7f, 9f);

            for (int i=0; i<rivalShotTime.Length; i++)
            {
                SetupRival(i);
            }
        }
	}

	private void SetupRival(int rivalNum)
	{
		var gameInfo = DataClass.Instance.gameData;

		// In C#, && binds tighter than ||, so each mode is checked against its own limit, and a
		// negative count stops the rival in either mode.
		if (gameInfo.IsShootOffMode && gameInfo.scoreboardList[rivalNum + 1].shotCount >= 2 ||
            !gameInfo.IsShootOffMode && gameInfo.scoreboardList[rivalNum + 1].shotCount >= 6 || 
            gameInfo.scoreboardList[rivalNum + 1].shotCount < 0)    // shot count is complete or rank viewing mode 
		{
			rivalShotComplete[rivalNum] = true;
			return;
		}
		
		rivalShotTime[rivalNum] = Time.time + Random.Range(2f, 8f);
        // Formatting with "0.0" rounds to one decimal before parsing. For example, with a baseline
        // of 7.8 a draw of 9.46 gives "9.5", which posts as 9.5.
        rivalScore[rivalNum] = float.Parse(string.Format("{0:0.0}", Random.Range(nomalScore, 10.9f)));
	}

	private void UpdateRival(int rivalNum)
	{
		if (!rivalShotComplete[rivalNum])
		{
			if (Time.time > rivalShotTime[rivalNum])
			{
				DCUtility.soundPopVolume("airgunShot", Random.Range(0.5f, 0.7f), Vector3.zero, false);
                DataClass.Instance.gameData.SetRivalScore(rivalScore[rivalNum], rivalNum + 1);
                SetupRival(rivalNum);
			}
		}
	}

    void Update()
    {
        // This guards frames that run before the arrays exist, since OnEnable creates them only
        // when StartFlag.isStart is set.
        if (rivalShotTime == null) return;
        for (int i=0; i<rivalShotTime.Length; i++)
        {
            UpdateRival(i); 
        }
    }
}
