/*
 * Holds one player's shot record for a mode and turns raw shot values into displayed and total
 * scores. SetScore appends each shot. GetTotalScore sums mode- and type-converted shots through
 * GetProperScore, and StackCurrentScore carries that sum into storedScore when the shot list
 * resets. The count helpers scan scoreList for perfect shots, matching scores and paired hits,
 * which the scoreboard views and missions read.
 */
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

	/// <summary>
	/// The raw value is stored unconverted. Conversion happens only when scores are read.
	/// </summary>
	public void SetScore(float score)
	{
		scoreList.Add(score);
		lastShotTime = Time.time;
		shotCount++;
	}

	/// <summary>
	/// Type 0 drops the fraction, so 10.7 counts as 10. Any other type keeps the decimal.
	/// </summary>
	private float ConvertProperScoreAirgun(float score, int type)
	{
		if (type == 0)
		{
			return Mathf.Floor(score);
		}
		return score;
	}

	/// <summary>
	/// Types below 2 clamp the score into 0 to 1, so 2.0 becomes 1 and -0.5 becomes 0. Type 2 and
	/// above keep the raw value.
	/// </summary>
	private float ConvertProperScoreShotgun(float score, int type)
	{
		if (type < 2)
		{
			return Mathf.Clamp(score, 0f, 1f);
		}
		return score;
	}

	/// <summary>
	/// GetTotalScore still sees the full scoreList here, because the list is cleared only
	/// afterwards. The new storedScore also includes the previous storedScore, so the banked amount
	/// keeps growing across resets.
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
		// An index past the recorded shots counts as 0, so callers can ask for slots that have not
		// been fired yet.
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
		float total = 0f;
		int countedShots = 0;
		// In the shotgunVS and airgunVS states only the first six shots count; for example, eight
		// recorded shots sum only shots 0 to 5.
		countedShots = ((!GameControl.Instance.fsm.ActiveStateName.Equals("shotgunVS") && !GameControl.Instance.fsm.ActiveStateName.Equals("airgunVS")) ? scoreList.Count : Mathf.Clamp(scoreList.Count, 0, 6));
		for (int i = 0; i < countedShots; i++)
		{
			total += GetProperScore(i, type);
		}
		// The sum is rounded to one decimal through a format and parse round trip; for example,
		// 10.26 becomes 10.3. storedScore is then added unrounded.
		total = float.Parse($"{total:0.#}");
		return total + storedScore;
	}

	/// <summary>
	/// The thresholds apply to raw, unconverted scores, matching IsPerfectShot.
	/// </summary>
	public int GetPerfectShotCount()
	{
		int count = 0;
		for (int i = 0; i < scoreList.Count; i++)
		{
			switch (gameMode)
			{
			case DCGameMode.AirGun:
				count += ((scoreList[i] >= DCConst.airRiflePerfectShot) ? 1 : 0);
				break;
			case DCGameMode.ShotGun:
				count += ((scoreList[i] >= 2f) ? 1 : 0);
				break;
			case DCGameMode.AirPistol:
				count += ((scoreList[i] >= 10.5f) ? 1 : 0);
				break;
			}
		}
		return count;
	}

	/// <summary>
	/// Returns the longest run of consecutive shots whose converted score equals specScore. For
	/// example, converted scores 10, 10, 9, 10 with specScore 10 give 2.
	/// </summary>
	public int GetContinuedSpecScoreCount(int specScore)
	{
		if (scoreList == null)
		{
			scoreList = new List<float>();
		}
		int streak = 0;
		int result = 0;
		for (int i = 0; i < scoreList.Count; i++)
		{
			if (specScore == GetProperScore(i))
			{
				streak++;
				if (streak > result)
				{
					result = streak;
				}
			}
			else
			{
				streak = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Each matching shot index is also passed to a ScoreboardAirgun found in the scene, if one
	/// exists.
	/// </summary>
	public int GetSpecScoreCount(int specScore)
	{
		if (scoreList == null)
		{
			scoreList = new List<float>();
		}
		int count = 0;
		for (int i = 0; i < scoreList.Count; i++)
		{
			if (specScore == GetProperScore(i))
			{
				ScoreboardAirgun scoreboardAirgun = Object.FindObjectOfType<ScoreboardAirgun>();
				if (scoreboardAirgun != null)
				{
					scoreboardAirgun.SetMarkMissionSpec(i);
				}
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Shots are checked in pairs (0,1), (2,3) and so on, and a pair counts when both raw values
	/// are above 0. With an odd count the last shot is ignored; for example, five shots check two
	/// pairs.
	/// </summary>
	public int GetPerfectDoubleCount()
	{
		if (scoreList == null)
		{
			scoreList = new List<float>();
		}
		int count = 0;
		for (int i = 0; i < scoreList.Count / 2; i++)
		{
			if (scoreList[i * 2] > 0f && scoreList[i * 2 + 1] > 0f)
			{
				count++;
			}
		}
		return count;
	}

	public bool IsPerfectShot(int count)
	{
		if (count >= scoreList.Count)
		{
			return false;
		}
		return gameMode switch
		{
			DCGameMode.AirGun => scoreList[count] >= DCConst.airRiflePerfectShot, 
			DCGameMode.ShotGun => scoreList[count] >= 2f, 
			DCGameMode.AirPistol => scoreList[count] >= 10.5f, 
			_ => false, 
		};
	}
}
