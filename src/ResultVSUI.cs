using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Head-to-head result. Scoreboard entry 0 is the player and entry 1 is the opponent.
/// </summary>
public class ResultVSUI : MonoBehaviour
{
	public Text resultText;
	public Image resultBgImage;
	public Text[] scoreText;
	public Text[] nameText;

	public Text playerNameText;
	public Image playerIconImage;
	public Image playerFlagImage;

	public Text vsNameText;
	public Image vsIconImage;
	public Image vsFlagImage;

	public DCSelect winnerSelect;
	public GameObject rewardAnchor;
	public DCCostControl matchRewardCost;
	public GameObject totalMatchRewardAnchor;
	public Text totalMatchReward;
	public Button freeAdBtn;
	public GameObject ptcFirework;
	void OnEnable ()
	{
		if (DataClass.Instance != null && StartFlag.isStart)
			this.UpdateUI ();
	}

	private void UpdateUI ()
	{
		GameData gameData = DataClass.Instance.gameData;
		// The comparison is strict, so a tie counts as a loss.
		if (gameData.scoreboardList [0].GetTotalScore () > gameData.scoreboardList [1].GetTotalScore ()) {
			DCUtility.soundPopAtOrigin ("win2", false);
			ptcFirework.SetActive (true);
			this.rewardAnchor.SetActive (true);
			this.resultText.text = Localization.Get ("youWin");
			// Selects 0 on a win and 1 otherwise.
			this.winnerSelect.Select (0, false);
			this.resultBgImage.color = Color.white;
			this.resultText.color = Color.black;
		} else {
			DCUtility.soundPopAtOrigin ("failed", false);
			ptcFirework.SetActive (false);
			this.rewardAnchor.SetActive (false);
			this.resultText.text = Localization.Get ("youLose");
			this.winnerSelect.Select (1, false);
			this.resultBgImage.color = Color.red;
			this.resultText.color = Color.white;
			// On a win the ad button keeps whatever active state it already had.
			this.freeAdBtn.gameObject.SetActive (false);
		}
		// scoreText must not have more entries than scoreboardList.
		for (int index = 0; index < this.scoreText.Length; ++index) {
			this.scoreText [index].text = gameData.scoreboardList [index].GetTotalScore ().ToString ("0.0");
		}
		this.playerNameText.text = "射击玩家";
		this.playerIconImage.sprite = GameServiceManager.Instance.GetProfileIcon (DataClass.Instance.gameData.playerData.avatarURL, "sample-icon1");
		// Resources.Load returns null when no sprite matches the flag code.
		this.playerFlagImage.sprite = Resources.Load<Sprite>(string.Format("flag/tex-flag-{0}",SettingData.Instance.nationFlagCode));
		this.vsNameText.text = DataClass.Instance.gameData.vsPlayerData.name;
		this.vsIconImage.sprite = GameServiceManager.Instance.GetProfileIcon (DataClass.Instance.gameData.vsPlayerData.avatarURL, "sample-icon1");
		this.vsFlagImage.sprite = Resources.Load<Sprite> (string.Format("flag/tex-flag-{0}",DataClass.Instance.gameData.vsPlayerData.flagCode));
		this.matchRewardCost.Cost = DataClass.Instance.GetCurrentMatchReward ();
		// Random battles show no running total. Other matches show the total for the selected
		// mode.
		if (gameData.isRandomBattleMode) {
			this.totalMatchRewardAnchor.SetActive (false);
		} else {
			this.totalMatchRewardAnchor.SetActive (true);
			switch (gameData.selectedGameMode) {
			case DCGameMode.AirGun:
				this.totalMatchReward.text = DataClass.Instance.userData.airgunVSTotalReward.ToString ();
				break;
			case DCGameMode.ShotGun:
				this.totalMatchReward.text = DataClass.Instance.userData.shotgunVSTotalReward.ToString ();
				break;
			case DCGameMode.AirPistol:
				this.totalMatchReward.text = DataClass.Instance.userData.airpistolVSTotalReward.ToString ();
				break;
			}
		}
	}

	public void ButtonAct_leaderboard ()
	{
		switch (DataClass.Instance.gameData.selectedGameMode) {
		case DCGameMode.AirGun:
			GameServiceManager.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_VS_AIR_GUN");
			break;
		case DCGameMode.ShotGun:
			GameServiceManager.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_VS_SHOT_GUN");
			break;
		case DCGameMode.AirPistol:
			GameServiceManager.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_VS_AIR_PISTOL");
			break;
		}
	}

	public void ButtonAct_AdRward ()
	{
		if (ADSController.IsVideoReady ()) {
			GameObjectProvider.Instance.StartupObject ("loading", null);
			ADSController.ShowVideo (success => {
				GameObjectProvider.Instance.QuitObject ("loading");
				if (success) {
					// The reward is read again at callback time and paid a second time, so the
					// label shows times two.
					DCCost match = DataClass.Instance.GetCurrentMatchReward ();
					Debug.Log ("reward : " + match.amount);
					DataClass.Instance.userData.AddCost (match);
					DataClass.Instance.SaveUserData ();
					this.freeAdBtn.gameObject.SetActive (false);
					this.matchRewardCost.amountText.text = match.amount + " x 2";
				} else
					ToasterMessage.Instance.SetSimpleMessage ("Failed to video.", string.Empty);
			});
		} else
			ToasterMessage.Instance.SetSimpleMessage ("Not yet video.", string.Empty);
	}

	public void BackEvent(){
		GameControl.Instance.fsm.SendEvent ("EXIT_GAME");
	}
}
