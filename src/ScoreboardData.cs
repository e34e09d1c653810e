using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ScoreboardData
{
	public DCGameMode gameMode;

	public int scoreType;

	public string playerName;

	public List<float> scoreList;

	public int shotCount;

	public float lastShotTime;

	public float storedScore;

	public ScoreboardData(DCGameMode gameMode, int scoreType, string playerName)
	{
		this.gameMode = gameMode;
		this.scoreType = scoreType;
		this.playerName = playerName;
		scoreList = new List<float>();
		shotCount = 0;
		lastShotTime = 0f;
		storedScore = 0f;
	}

	public void SetScore(float score)
	{
		scoreList.Add(score);
		lastShotTime = Time.time;
		shotCount++;
	}

	/// <summary>
	/// Type 0 drops the decimals, so 10.7 becomes 10. Other types keep the raw score.
	/// </summary>
	private float ConvertProperScoreAirgun(float score, int type)
	{
		if (type == 0)
		{
			return Mathf.Floor(score);
		}
		return score;
	}

	private float ConvertProperScoreShotgun(float score, int type)
	{
		// Types 0 and 1 clamp to 0..1, so a raw 2.0 counts as 1. Type 2 and above keep the raw
		// score.
		if (type < 2)
		{
			return Mathf.Clamp(score, 0f, 1f);
		}
		return score;
	}

	/// <summary>
	/// Current shots are folded into storedScore. The old storedScore is already part of
	/// GetTotalScore, so the running total carries forward.
	/// </summary>
	public void StackCurrentScore()
	{
		shotCount = 0;
		storedScore = GetTotalScore();
		scoreList.Clear();
	}

	public float GetTotalScore()
	{
		return GetTotalScore(scoreType);
	}

	public float GetProperScore(int count)
	{
		return GetProperScore(count, scoreType);
	}

	public float GetProperScore(int count, int type)
	{
		// An index past the recorded shots gives 0 instead of throwing. The UI loops ask for
		// marker slots beyond the shots taken.
		if (count >= scoreList.Count)
		{
			return 0f;
		}
		return gameMode switch
		{
			DCGameMode.AirGun => ConvertProperScoreAirgun(scoreList[count], type), 
			DCGameMode.ShotGun => ConvertProperScoreShotgun(scoreList[count], type), 
			DCGameMode.AirPistol => ConvertProperScoreAirgun(scoreList[count], type), 
			_ => 0f, 
		};
	}

	public float GetTotalScore(int type)
	{
		float num = 0f;
		int num2 = 0;
		// In the shotgunVS and airgunVS states, only the first six shots count toward the total.
		num2 = ((!GameControl.Instance.fsm.ActiveStateName.Equals("shotgunVS") && !GameControl.Instance.fsm.ActiveStateName.Equals("airgunVS")) ? scoreList.Count : Mathf.Clamp(scoreList.Count, 0, 6));
		for (int i = 0; i < num2; i++)
		{
			num += GetProperScore(i, type);
		}
		// The sum is rounded to one decimal before storedScore is added. For example, 10.26 + 9.4
		// = 19.66, which becomes 19.7.
		num = float.Parse($"{num:0.#}");
		return num + storedScore;
	}

	public int GetPerfectShotCount()
	{
		int num = 0;
		for (int i = 0; i < scoreList.Count; i++)
		{
			switch (gameMode)
			{
			case DCGameMode.AirGun:
				num += ((scoreList[i] >= 10.5f) ? 1 : 0);
				break;
			case DCGameMode.ShotGun:
				num += ((scoreList[i] >= 2f) ? 1 : 0);
				break;
			case DCGameMode.AirPistol:
				num += ((scoreList[i] >= 10.5f) ? 1 : 0);
				break;
			}
		}
		return num;
	}

	public int GetContinuedSpecScoreCount(int specScore)
	{
		if (scoreList == null)
		{
			scoreList = new List<float>();
		}
		int num = 0;
		int result = 0;
		for (int i = 0; i < scoreList.Count; i++)
		{
			// An int is compared with the converted float, so only exact whole values match. A 9.5
			// never matches.
			if (specScore == GetProperScore(i))
			{
				num++;
				if (num > result)
				{
					result = num;
				}
			}
			else
			{
				num = 0;
			}
		}
		return result;
	}

	public int GetSpecScoreCount(int specScore)
	{
		if (scoreList == null)
		{
			scoreList = new List<float>();
		}
		int num = 0;
		for (int i = 0; i < scoreList.Count; i++)
		{
			if (specScore == GetProperScore(i))
			{
				// Side effect: each matching shot is also marked on a ScoreboardAirgun, if one
				// exists.
				ScoreboardAirgun scoreboardAirgun = Object.FindObjectOfType<ScoreboardAirgun>();
				if (scoreboardAirgun != null)
				{
					scoreboardAirgun.SetMarkMissionSpec(i);
				}
				num++;
			}
		}
		return num;
	}

	public int GetPerfectDoubleCount()
	{
		if (scoreList == null)
		{
			scoreList = new List<float>();
		}
		int num = 0;
		// Shots pair as (0,1), (2,3) and so on. With 5 shots, 2 pairs are checked and the last
		// shot is ignored.
		for (int i = 0; i < scoreList.Count / 2; i++)
		{
			if (scoreList[i * 2] > 0f && scoreList[i * 2 + 1] > 0f)
			{
				num++;
			}
		}
		return num;
	}

	public bool IsPerfectShot(int count)
	{
		if (count >= scoreList.Count)
		{
			return false;
		}
		return gameMode switch
		{
			DCGameMode.AirGun => scoreList[count] >= 10.5f, 
			DCGameMode.ShotGun => scoreList[count] >= 2f, 
			DCGameMode.AirPistol => scoreList[count] >= 10.5f, 
			_ => false, 
		};
	}
}
