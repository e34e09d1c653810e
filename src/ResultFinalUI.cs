using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class ResultFinalUI : MonoBehaviour
{
	public Text[] rankText;
	public DCCostControl rewardCost;
	public Text medalScoreText;
	public Text titleText;
	public Text totalMedalScoreText;
	public GameObject nextBtn;
	public DCTab medalTeb;
	public DCTab focusTab;
	public Button freeAdBtn;

	private List<RankRecord> rankRecord;
	int playerRank;

	private void OnEnable ()
	{
		GameData gameData = DataClass.Instance.gameData;
		this.rankRecord = new List<RankRecord> ();
		for (int index = 0; index < gameData.scoreboardList.Count; ++index) {
			this.rankRecord.Add (new RankRecord (index, gameData.scoreboardList [index].GetTotalScore (), gameData.scoreboardList [index].shotCount));
		}

		// Sorts by total score, highest first; ties go to the lower shot count. Entry 0 of
		// scoreboardList is the player.
		this.rankRecord = this.rankRecord.OrderByDescending (kp => kp.score).ThenBy (kp => kp.shotTime).Select (kp => kp).ToList ();

		for (int index = 0; index < this.rankRecord.Count; ++index) {
			if (this.rankRecord [index].index == 0) {
				this.playerRank = index;
				break;
			}
		}
		this.UpdateUI ();
	}

	private void UpdateUI ()
	{
		UserData userData = DataClass.Instance.userData;
		SeasonStatic currentSeasonStatic = DataClass.Instance.gameData.currentSeasonStatic;
		// Only the top three get a reward. playerRank 0..2 reads the reward and medal arrays from
		// the end: rank 0 uses element 2.
		if (this.playerRank > 2)
			return;
		for (int index = 0; index < this.rankText.Length; ++index) {
			// The player's own row is drawn in black.
			this.rankText [index].color = index != this.playerRank ? Color.white : Color.black;
			// rankText must not have more entries than there are scoreboard entries.
			this.rankText [index].text = this.rankRecord [index].score.ToString ("0.0");
		}
		// A new gold pays firstGoldReward and offers the ad bonus. Otherwise the reward comes from
		// finalRankReward by rank.
		if (DataClass.Instance.gameData.newGoldAcquire) {
			this.rewardCost.Cost = currentSeasonStatic.firstGoldReward;
			this.freeAdBtn.gameObject.SetActive (true);
			// Readiness is checked once, when the screen is enabled.
			this.freeAdBtn.interactable = ADSController.IsVideoReady ();
		} else {
			this.rewardCost.Cost = currentSeasonStatic.finalRankReward [2 - this.playerRank];
			this.freeAdBtn.gameObject.SetActive (false);
		}
		this.medalScoreText.text = string.Format ("+{0}", AppData.Instance.medalScore [2 - this.playerRank]);
		this.medalTeb.TabSelect (this.playerRank);
		this.focusTab.TabSelect (this.playerRank);
		// Next shows only while the recent stage number is below 99.
		this.nextBtn.SetActive (userData.GetRecentStageNum () < 99);
		this.titleText.text = string.Format ("{0}", userData.GetRecentStageNum () / 10 + 1);

		switch (DataClass.Instance.gameData.selectedGameMode) {
		case DCGameMode.AirGun:
			this.totalMedalScoreText.text = DataClass.Instance.userData.MedalScoreAirGun.ToString ();
			break;
		case DCGameMode.ShotGun:
			this.totalMedalScoreText.text = DataClass.Instance.userData.MedalScoreShotgun.ToString ();
			break;
		case DCGameMode.AirPistol:
			this.totalMedalScoreText.text = DataClass.Instance.userData.MedalScoreAirPistol.ToString ();
			break;
		}
	}

	public void ButtonAct_leaderboard ()
	{
		switch (DataClass.Instance.gameData.selectedGameMode) {
		case DCGameMode.AirGun:
			GameServiceManager.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_FINAL_AIR_GUN");
			break;
		case DCGameMode.ShotGun:
			GameServiceManager.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_FINAL_SHOT_GUN");
			break;
		case DCGameMode.AirPistol:
			GameServiceManager.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_FINAL_AIR_PISTOL");
			break;
		}
	}

	public void ButtonAct_AdRward ()
	{
		if (ADSController.IsVideoReady ()) {
			GameObjectProvider.Instance.StartupObject ("loading", null);
			// The loading overlay is closed whether or not the video succeeded.
			ADSController.ShowVideo (success => {
				GameObjectProvider.Instance.QuitObject ("loading");
				if (success) {
					SeasonStatic currentSeasonStatic = DataClass.Instance.gameData.currentSeasonStatic;
					// Pays firstGoldReward a second time, so the label shows the amount times two.
					DataClass.Instance.userData.AddCost (currentSeasonStatic.firstGoldReward);
					DataClass.Instance.SaveUserData ();
					this.freeAdBtn.gameObject.SetActive (false);
					this.rewardCost.amountText.text = currentSeasonStatic.firstGoldReward.amount + " x 2";
				} else
					ToasterMessage.Instance.SetSimpleMessage ("Failed to video.", string.Empty);
			});
		} else
			ToasterMessage.Instance.SetSimpleMessage ("Not yet video.", string.Empty);
	}

	public void BackEvent(){
		GameControl.Instance.fsm.SendEvent ("EXIT_GAME");
	}

	/// <summary>
	/// index points back into scoreboardList, so the player can be found again after sorting.
	/// </summary>
	private class RankRecord
	{
		public int index;
		public float score;
		public float shotTime;

		public RankRecord (int _index, float _score, float _shotTime)
		{
			this.index = _index;
			this.score = _score;
			this.shotTime = _shotTime;
		}
	}
}
