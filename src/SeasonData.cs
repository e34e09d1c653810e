/*
 * Holds one season's stages for a game mode and sums medals and scores over them. Both the
 * per-season and list-wide sums walk from the start and stop at the first non-playable entry.
 * GetLastPlayableData instead scans the whole list.
 */
using System.Collections.Generic;

[System.Serializable]
public class SeasonData
{
	public DCGameMode gameMode;

	public int seasonNum;

	public List<StageData> stageList;

	public bool isPlayable;

	public SeasonData(DCGameMode gameMode, int seasonNum, bool isPlayable = false)
	{
		this.gameMode = gameMode;
		this.seasonNum = seasonNum;
		this.isPlayable = isPlayable;
		stageList = new List<StageData>();
		// A new season always starts with stage 0 playable, even when the season itself is not.
		stageList.Add(new StageData(gameMode, 0, isPlayable: true));
	}

	public int GetMedalCount(int medalNum)
	{
		if (stageList == null)
		{
			return 0;
		}
		int medalCount = 0;
		// The scan stops at the first non-playable stage, so later stages are skipped. A negative
		// medalNum counts every stage with finalRank above 0. Otherwise only stages whose rank
		// equals medalNum count.
		for (int i = 0; i < stageList.Count && stageList[i].isPlayable; i++)
		{
			if (stageList[i].finalRank > 0 && (medalNum < 0 || medalNum == stageList[i].finalRank))
			{
				medalCount++;
			}
		}
		return medalCount;
	}

	public float GetTotalScore()
	{
		if (stageList == null)
		{
			return 0f;
		}
		float totalScore = 0f;
		for (int i = 0; i < stageList.Count && stageList[i].isPlayable; i++)
		{
			totalScore += stageList[i].maxScore;
		}
		return totalScore;
	}

	public static float GetTotalScore(List<SeasonData> seasonData)
	{
		if (seasonData == null)
		{
			return 0f;
		}
		float totalScore = 0f;
		// This stops at the first non-playable season; for example, with seasons playable, locked,
		// playable, only the first is summed.
		for (int i = 0; i < seasonData.Count && seasonData[i].isPlayable; i++)
		{
			totalScore += seasonData[i].GetTotalScore();
		}
		return totalScore;
	}

	/// <summary>
	/// Returns the playable season with the highest index, even past a gap. It returns null if
	/// there are none or the list is null.
	/// </summary>
	public static SeasonData GetLastPlayableData(List<SeasonData> seasonList)
	{
		if (seasonList == null)
		{
			return null;
		}
		SeasonData result = null;
		for (int i = 0; i < seasonList.Count; i++)
		{
			if (seasonList[i].isPlayable)
			{
				result = seasonList[i];
			}
		}
		return result;
	}
}
