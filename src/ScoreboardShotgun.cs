using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the single-player shotgun scoreboard: one marker per fired shot and the total against the
/// stage target. It redraws on enable and again on every score-change event while enabled.
/// </summary>
public class ScoreboardShotgun : MonoBehaviour
{
	public GameObject[] scoreMark;

	public Text totalScoreText;

	public DCSelect currentShotSelect;

	private void OnEnable()
	{
		if (StartFlag.isStart && !(DataClass.Instance == null))
		{
			DataClass.Instance.gameData.OnScoreDataChange.OnAction += UpdateUI;
			UpdateUI();
		}
	}

	private void OnDisable()
	{
		if (StartFlag.isStart && !(DataClass.Instance == null))
		{
			DataClass.Instance.gameData.OnScoreDataChange.OnAction -= UpdateUI;
		}
	}

	private void UpdateUI()
	{
		GameData gameData = DataClass.Instance.gameData;
		float totalScore = gameData.GetTotalScore();
		for (int i = 0; i < scoreMark.Length; i++)
		{
			// The first currentShotCount markers are shown, and each reads
			// scoreboardList[0].scoreList[i]. That list must therefore hold at least
			// currentShotCount entries.
			if (i < gameData.currentShotCount)
			{
				scoreMark[i].gameObject.SetActive(value: true);
				float shotScore = gameData.scoreboardList[0].scoreList[i];
				// Raw score 0 or below is red, above 1 is yellow, and anything between is white;
				// for example, 0.5 is white and 1.5 is yellow.
				scoreMark[i].GetComponent<Image>().color = ((shotScore <= 0f) ? Color.red : ((!(shotScore <= 1f)) ? Color.yellow : Color.white));
			}
			else
			{
				scoreMark[i].gameObject.SetActive(value: false);
			}
		}
		currentShotSelect.Select(gameData.currentShotCount, isAnimation: false);
		// Rich text puts the stage target after a slash, smaller and in yellow. The target comes
		// from the current season for the user's most recent stage number.
		totalScoreText.text = $"{totalScore}<color=yellow><size=30>/{gameData.currentSeasonStatic.GetTargetScore(DataClass.Instance.userData.GetRecentStageNum())}</size></color>";
	}
}
