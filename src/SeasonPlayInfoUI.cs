/*
 * Shows the latest playable season number and a combined score for one game mode, with optional
 * localized prefix and postfix text. It renders on enable once data is ready, and again when
 * OnLocalize is called so the text follows the language.
 */
using UnityEngine;
using UnityEngine.UI;

public class SeasonPlayInfoUI : MonoBehaviour
{
	public DCGameMode gameMode;

	public Text seasonNumText;

	public Text totalScoreText;

	public string prefixString;

	public string postfixString;

	private void OnEnable()
	{
		if (!(DataClass.Instance == null) && StartFlag.isStart)
		{
			UpdateUI();
		}
	}

	private void OnLocalize()
	{
		UpdateUI();
	}

	private void UpdateUI()
	{
		UserData userData = DataClass.Instance.userData;
		var seasonData = userData.GetSeasonData(gameMode);
		int lastPlayableSeason = 0;
		float totalScore = 0f;
		// Every season is scanned, so playable seasons after a gap still add to the total.
		// lastPlayableSeason is the last playable index (0 if none), shown 1-based.
		for (int i = 0; i < seasonData.Count; i++)
		{
			if (seasonData[i].isPlayable)
			{
				lastPlayableSeason = i;
				totalScore += seasonData[i].GetTotalScore();
			}
		}
		if (seasonNumText != null)
		{
			seasonNumText.text = string.Format("{0} {1}", Localization.Get("season"), lastPlayableSeason + 1);
		}
		if (totalScoreText != null)
		{
			// The number uses N0 formatting and is sized at 1.2 times the label's font size; for
			// example, font size 40 gives size=48. The prefix and postfix are localized and spaced
			// only when they are set.
			totalScoreText.text = string.Format("{0}<size={1}>{2:N0}</size> {3}", (!string.IsNullOrEmpty(prefixString)) ? (Localization.Get(prefixString) + " ") : string.Empty, totalScoreText.fontSize * 1.2f, totalScore, (!string.IsNullOrEmpty(postfixString)) ? (" " + Localization.Get(postfixString)) : string.Empty);
		}
	}
}
