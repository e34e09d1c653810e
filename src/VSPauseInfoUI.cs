/*
 * Fills a pause panel with the current match reward and with both players' scores, names, avatars
 * and flags, each time it is enabled after the game has started. Index 0 is the local player and
 * index 1 the opponent.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSPauseInfoUI : MonoBehaviour {
	public Image[] rewardImage;

	public Sprite bucksSprite;
	public Sprite coinSprite;
	public Text rewardText;
	public Text[] nameText;
	public Text[] scoreText;
	public Image[] iconImage;
	public Image[] flagImage;

	void OnEnable() {
		if(DataClass.Instance == null) return;

		if(StartFlag.isStart) {
			UpdateUI();
		}
	}

	void UpdateUI() {
		//reward
		DCCost reward = DataClass.Instance.GetCurrentMatchReward();
		// Every cost type other than bucks, including free and notAvailable, shows the coin
		// sprite.
		Sprite costSpr = (reward.type == DCCostType.bucks)? bucksSprite : coinSprite;

		for(int i = 0; i < rewardImage.Length; i++) {
			rewardImage[i].sprite = costSpr;
		}

		rewardText.text = reward.amount.ToString();

		//names
		GameData gameData = DataClass.Instance.gameData;
		// The loop is bounded by nameText's length, so scoreText and the scoreboard list must have
		// at least that many entries.
		for(int i = 0; i < nameText.Length; i++) {
			scoreText[i].text = gameData.scoreboardList[i].GetTotalScore().ToString();
		}
		nameText[0].text = DataClass.Instance.gameData.playerData.name;
		iconImage[0].sprite = GameServiceManager.Instance.GetProfileIcon(DataClass.Instance.gameData.playerData.avatarURL, "sample-icon1"); 
		// The local flag comes from the settings' flag code, not from player data.
		flagImage[0].sprite = Resources.Load<Sprite>(string.Format("flag/tex-flag-{0}", SettingData.Instance.nationFlagCode));

		nameText[1].text = DataClass.Instance.gameData.vsPlayerData.name;
		iconImage[1].sprite = GameServiceManager.Instance.GetProfileIcon(DataClass.Instance.gameData.vsPlayerData.avatarURL, "sample-icon1");
		flagImage[1].sprite = Resources.Load<Sprite>(string.Format("flag/tex-flag-{0}", DataClass.Instance.gameData.vsPlayerData.flagCode)); 
	}
}
