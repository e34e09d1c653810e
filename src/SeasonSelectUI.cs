/*
 * Shows the totals and season slots for one game mode and opens that mode's leaderboards. UpdateUI
 * reads the season list and medal score from DataClass user data and writes both totals. It then
 * re-initialises every slot, passing the slot's array index as its season number. It runs on
 * enable once StartFlag.isStart is set, and again on OnLocalize so the localized "pts" label
 * follows the current language.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SeasonSelectUI : MonoBehaviour
{
	public DCGameMode gameMode;
	public Text totalScoreText;
	public Text totalMedalScore;
	/// <summary>
	/// Array order defines season numbers: element i is initialised as season i.
	/// </summary>
	public SeasonSlotUI[] seasonSlot;
	public GameObject Checkpoint;

	
	private void OnEnable()
	{
		if (!StartFlag.isStart)
		{
			return;
		}
		UpdateUI();
	}
	
	void Start () {
	}
	
	private void OnLocalize()
	{
		UpdateUI();
	}
	
	public void UpdateUI()
	{
		List<SeasonData> seasonData = DataClass.Instance.userData.GetSeasonData(gameMode);
		// {0:n0} adds group separators, so 12345 becomes 12,345 under an en-US culture, followed
		// by the cyan "pts" label.
		totalScoreText.text = string.Format("{0:n0}<color=cyan><size=26> {1}</size></color>", SeasonData.GetTotalScore(seasonData), Localization.Get("pts"));
		totalMedalScore.text = string.Format("{0:n0}<color=cyan><size=26> {1}</size></color>", DataClass.Instance.userData.GetMedalScore(gameMode), Localization.Get("pts"));
		for (int i = 0; i < seasonSlot.Length; i++)
		{
			seasonSlot[i].Init(gameMode, i);
		}
	}

    public void ButtonAct_TotalScore()
    {
        // A mode without a case here opens no leaderboard.
        switch (gameMode)
        {
            case DCGameMode.AirGun:
                GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_TOTAL_SCORE_AIRGUN");
                break;
            case DCGameMode.ShotGun:
                GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_TOTAL_SCORE_SHOTGUN");
                break;
            case DCGameMode.AirPistol:
                GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_TOTAL_SCORE_AIRPISTOL");
                break;
        }
    }
	
	public void ButtonAct_TotalMedal()
    {
        switch (gameMode)
        {
            case DCGameMode.AirGun:
                GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_TOTAL_MEDAL_AIRGUN");
                break;
            case DCGameMode.ShotGun:
                GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_TOTAL_MEDAL_SHOTGUN");
                break;
            case DCGameMode.AirPistol:
                GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_TOTAL_MEDAL_AIRPISTOL");
                break;
        }
	}
}
