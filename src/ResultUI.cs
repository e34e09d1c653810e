using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage result screen. Instance points at whichever copy ran Awake last.
/// </summary>
public class ResultUI : MonoBehaviour
{
    public static ResultUI Instance;

    public Text stageNumText;
    public Text scoreResultText;
    public Text resultText;
	public GameObject newRecordMarkObj;
    public Text rewardText;
	public Text totalScoreText;
	public GameObject nextBtnObj;
	public GameObject ptcFireWork;
	public GameObject Lose;


	void Awake()
	{
		Instance = this;
	}

	void OnEnable()
	{
		// Builds the screen only after StartFlag.isStart is set and DataClass exists.
		if (StartFlag.isStart && DataClass.Instance != null )
		{
            UpdateUI();
        }
	}
	void UpdateUI()
	{
		GameData gameData = DataClass.Instance.gameData;
		UserData userData = DataClass.Instance.userData;
		// The recent season number is used as an index into the season list.
		List<StageData> stageDatas = userData.GetSeasonData ()[userData.GetRecentSeasonNum ()].stageList;

		SeasonStatic seasonStatic = SeasonStatic.GetSeasonStatic (userData.recentGameMode, userData.GetRecentSeasonNum ());
		// Stage within its block of ten, counted from 1: stage 12 gives 3.
		int stageShowingNum = userData.GetRecentStageNum () % 10 + 1;

		// Map pin is not in list. so missing a pin in list, missing map pin number.. (starting 0)
		if (stageShowingNum > 3)
			stageShowingNum -= 1;

		// Example: raw 5 is shown as 4. Raw 3 and raw 4 both show 3.
		this.stageNumText.text = stageShowingNum.ToString ();

		float currentScore = gameData.GetTotalScore ();
		// Reaching the target exactly counts as a clear.
		if (currentScore >= seasonStatic.GetTargetScore (userData.GetRecentStageNum ())) {
			DCUtility.soundPopAtOrigin ("win2", false);
			this.ptcFireWork.SetActive (true);
			this.rewardText.text = seasonStatic.clearReward.amount.ToString ();
			Debug.Log ("rewardText.text>>>>>>>>>"+rewardText.text);
            this.resultText.text = Localization.Get ("qualifyClear");

			Lose.gameObject.SetActive (false);
		} else {
			DCUtility.soundPopAtOrigin ("failed", false);
			ptcFireWork.SetActive (false);
			this.rewardText.text = "0";
			this.resultText.text = Localization.Get ("qualifyFailed");

			Lose.gameObject.SetActive (true);
		}

		// Rich text draws the target smaller and in yellow after the score.
		this.scoreResultText.text =
			string.Format ("{0}<size=72><color=yellow>/{1}</color></size>", currentScore,
				seasonStatic.GetTargetScore (userData.GetRecentStageNum ()));
		this.newRecordMarkObj.SetActive (gameData.lastGameBreakRecord);

		// The bounds check comes before indexing, so the last stage never shows Next.
		bool isNextStageOpen = (userData.GetRecentStageNum () + 1 < stageDatas.Count)
			&& (stageDatas [userData.GetRecentStageNum () + 1].isPlayable);
		this.nextBtnObj.SetActive (isNextStageOpen);

		List<SeasonData> seasonDatas = DataClass.Instance.userData.GetSeasonData (gameData.selectedGameMode);
		// The total covers every season of the selected mode.
		this.totalScoreText.text = SeasonData.GetTotalScore (seasonDatas).ToString ();
	}
	/// <summary>
	/// Sets the stage number, sound, firework, reward and result text again. It leaves the score
	/// line, record mark, Next button and total as they were.
	/// </summary>
	public void ClickWin()
	{
		GameData gameData = DataClass.Instance.gameData;
		UserData userData = DataClass.Instance.userData;
		List<StageData> stageDatas = userData.GetSeasonData ()[userData.GetRecentSeasonNum ()].stageList;

		SeasonStatic seasonStatic = SeasonStatic.GetSeasonStatic (userData.recentGameMode, userData.GetRecentSeasonNum ());
		int stageShowingNum = userData.GetRecentStageNum () % 10 + 1;

		// Map pin is not in list. so missing a pin in list, missing map pin number.. (starting 0)
		if (stageShowingNum > 3)
			stageShowingNum -= 1;

		this.stageNumText.text = stageShowingNum.ToString ();

		float currentScore = gameData.GetTotalScore ();
		if (currentScore >= seasonStatic.GetTargetScore (userData.GetRecentStageNum ())) {
			DCUtility.soundPopAtOrigin ("win2", false);
			this.ptcFireWork.SetActive (true);
			this.rewardText.text = seasonStatic.clearReward.amount.ToString ();
			Debug.Log ("rewardText.text111111111111>>>>>>>>>"+rewardText.text);
			this.resultText.text = Localization.Get ("qualifyClear");

		} else {
			DCUtility.soundPopAtOrigin ("failed", false);
			ptcFireWork.SetActive (false);
			this.rewardText.text = "0";
			this.resultText.text = Localization.Get ("qualifyFailed");
		}
	}

    public void ButtonAct_leaderboard()
    {
		switch(DataClass.Instance.gameData.selectedGameMode){
			case DCGameMode.AirGun:
				GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_HIGH_SCORE_AIR_GUN");
				break;
			case DCGameMode.ShotGun:
				GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_HIGH_SCORE_SHOT_GUN");
				break;
			case DCGameMode.AirPistol:
				GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_HIGH_SCORE_AIR_PISTOL");
				break;
		}
    }



	public void BackEvent(){
		GameControl.Instance.fsm.SendEvent ("EXIT_GAME");
	}
}
