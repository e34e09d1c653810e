/*
 * Shows the pre-match VS card and starts the match once both sides are ready. OnEnable fills the
 * labels and icons from DataClass and starts WaitReady. After 3 seconds, WaitReady sets isReady,
 * resets the timer and reports readiness through FirebaseDBManager.BattleReady. From then on,
 * Update watches gameData: when isVSReady is set, or in random battle mode, it clears isGameEnd
 * and sends START to SubGameControl's FSM.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class StartVSInfoUI : MonoBehaviour {
	
	public Text titleText;
	public Text subTitleText;
	public Image[] matchRewardCostImage;
	public Text matchRewardCostText;
	public Text playerNameText;
	public Image playerIconImage;
	public Text vsNameText;
	public Image vsIconImage;

	public Sprite coinSprite;
	public Sprite bucksSprite;

	/// <summary>
	/// isReady stays false until WaitReady finishes and is cleared again once START is sent, so
	/// each enable sends the event at most once.
	/// </summary>
	bool isReady = false;
	float isReadyTime = 0;

	void OnEnable () {
		if( DataClass.Instance == null || StartFlag.isStart == false) return;

		isReady = false;
		StartCoroutine(WaitReady());

		UpdateUI();		
	}

	void Update () {

		if(isReady) {
			if(DataClass.Instance.gameData.isVSReady || DataClass.Instance.gameData.isRandomBattleMode){
				isReady = false;
				DataClass.Instance.isGameEnd = false;
				SubGameControl.Instance.fsm.SendEvent("START");
			}
		}

		if(isReady) {
			if(DataClass.Instance.gameData.isRandomBattleMode == false) {
				isReadyTime += Time.deltaTime;

				// Outside random battles, if no ready signal arrives within 7 seconds of isReady
				// being set (about 10 seconds after enable), readiness is forced. The START block
				// above then fires on the next frame.
				if(isReadyTime > 7f) {
					DataClass.Instance.gameData.isVSReady = true;
					FirebaseDBManager.Instance.pingNumber = 1;
				}
			}
		}
	}

	void UpdateUI()
	{
		UserData userData = DataClass.Instance.userData;


		switch(userData.recentGameMode) {
		case DCGameMode.AirGun:
			titleText.text = Localization.Get("airgun");
			break;
		case DCGameMode.ShotGun:
			titleText.text = Localization.Get("skeetShotgun");	
			break;
		case DCGameMode.AirPistol:
			titleText.text = Localization.Get("airPistol");	
			break;
		}

		if(DataClass.Instance.gameData.isRandomBattleMode == true) {
			subTitleText.text = Localization.Get("randomBattle");	
		} else {
			subTitleText.text = Localization.Get("vsPlay");	
		}

		DCCost matchRewardCost = DataClass.Instance.GetCurrentMatchReward();

		for(int i = 0; i < matchRewardCostImage.Length; i++) {
			// Coin rewards show the coin sprite. Every other cost type shows bucks.
			matchRewardCostImage[i].sprite = (matchRewardCost.type == DCCostType.coin) ? coinSprite : bucksSprite;
		}
		matchRewardCostText.text = matchRewardCost.amount.ToString("N0");

		playerNameText.text = "射击玩家";
		playerIconImage.sprite = GameServiceManager.Instance.GetProfileIcon(DataClass.Instance.gameData.playerData.avatarURL, "sample-icon1");

		vsNameText.text = DataClass.Instance.gameData.vsPlayerData.name;
		vsIconImage.sprite = GameServiceManager.Instance.GetProfileIcon(DataClass.Instance.gameData.vsPlayerData.avatarURL, "sample-icon1");
	}

	IEnumerator WaitReady()
	{
		yield return new WaitForSeconds(3f);
		isReady = true;
		isReadyTime = 0;

		FirebaseDBManager.Instance.BattleReady();
	}
}
