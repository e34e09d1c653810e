/*
 * Drives the versus lobby. On enable it subscribes to reward-tier and settings changes, shows the
 * tier's fee and reward and the local profile, and on disable it unsubscribes and clears the room
 * part. Start reports a play counter, checks the network and the fee, then enters a room; the
 * callback's type string decides whether to wait for an opponent, load one, or fall back. The
 * opponent-arrival path, a successful load and the 7-second timeout all finish in WaitProfile,
 * which takes the fee, sets isVSPlay and fills the opponent panel. Once isVSPlay is set, the
 * leaderboard and toggle buttons do nothing while the vs state is active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class VsUI : DCAnimateClose {
	public Text titleText;
	public Text feeText;
	public Text matchRewardText;
	public Text totalMatchRewardText;

	public Button playButton;
	public Text playerNameText;
	public Image playerIconImage;
	public Image playerFlagImage;

	public DCTabSelect vsSelect;
	public Animator vsAnim;
	public Text vsNameText;
	public Image vsIconImage;
	public Image vsFlagImage;
	public Animator playInfoAnim;

	public Image[] costImage;
	public Sprite[] costSpr;

	public DCTabSelect buttonSelect;

	void OnEnable() {
		if(StartFlag.isStart) {
			if(DataClass.Instance == null) return;

			// These handlers are removed in OnDisable. Keep the two sides paired, or a hidden
			// screen would go on updating its UI from events.
			DataClass.Instance.gameData.OnMatchRewardIndexChange.OnAction += UpdateMatchReward;
			SettingData.Instance.OnSettingChange.OnAction += UpdateFlagCode;

			// Called once directly so the fee and reward show before any change event fires.
			UpdateMatchReward(DataClass.Instance.gameData.matchRewardIndex);
			UpdateUI();

			vsSelect.TabSelect(0);
			buttonSelect.TabSelect(0);

			playerNameText.text = "射击玩家";
			playerIconImage.sprite = GameServiceManager.Instance.GetProfileIcon(DataClass.Instance.gameData.playerData.avatarURL, "sample-icon1");
			playerFlagImage.sprite = Resources.Load<Sprite>(string.Format("flag/tex-flag-{0}", SettingData.Instance.nationFlagCode)); 

			// The battle part is removed only when the user data still holds a room name.
			if(string.IsNullOrEmpty(DataClass.Instance.userData.roomName) == false) { FirebaseDBManager.Instance.RemoveBattlePart(DataClass.Instance.userData.roomName); }
		}
	}

	/// <summary>
	/// Fades the play-info animator out first. With an exit animator, QuitEnd runs from OnActionEnd
	/// after the exit trigger; otherwise it runs at once. Does nothing if the object is already
	/// inactive.
	/// </summary>
	public override void Quit() {
		if(gameObject.activeSelf) {
			playInfoAnim.CrossFade("out", 0.2f);

			isQuit = true;
			quitStartTime = Time.time;

			if(anim != null) {
				anim.SetTrigger(exitTriggerHash);
				OnActionEnd.OnAction += QuitEnd;
			} else {
				QuitEnd();
			}
		}
	}

	void OnDisable() {
		if(StartFlag.isStart) {
			if(DataClass.Instance == null) return;

			DataClass.Instance.gameData.OnMatchRewardIndexChange.OnAction -= UpdateMatchReward;
			SettingData.Instance.OnSettingChange.OnAction -= UpdateFlagCode;

			// Called on every disable after start, whether or not a room was entered.
			FirebaseDBManager.Instance.RemoveRoomPart();
		}
	}

	public void ButtonAct_Start() {

		UnityCallSDK.Instance.GoToPlayGameMuskets();

        // Number picks which counter is raised. For 1, 2 or 3, the stored count (0 when the key is
        // absent) is incremented and saved, and that key is reported to the SDK; any other value
        // reports nothing.
        if (UnityCallSDK.Instance.Number == 1)
        {
            int playCount = PlayerPrefs.GetInt("PlayGame_MusketsPVP_1_1");
            playCount++;
            UnityCallSDK.U3dCallSDKGameProgress("PlayGame_MusketsPVP_1_1", null, null, null, null);
            PlayerPrefs.SetInt("PlayGame_MusketsPVP_1_1", playCount);
            Debug.Log("步枪");
        }
        if (UnityCallSDK.Instance.Number == 2)
        {
            int playCount = PlayerPrefs.GetInt("PlayGame_HandgunsPVP_1_1");
            playCount++;
            UnityCallSDK.U3dCallSDKGameProgress("PlayGame_HandgunsPVP_1_1", null, null, null, null);
            PlayerPrefs.SetInt("PlayGame_HandgunsPVP_1_1", playCount);
            Debug.Log("手枪");
        }

        if (UnityCallSDK.Instance.Number == 3)
        {
            int playCount = PlayerPrefs.GetInt("PlayGame_FrisbeePVP_1_1");
            playCount++;
            UnityCallSDK.U3dCallSDKGameProgress("PlayGame_FrisbeePVP_1_1", null, null, null, null);
            PlayerPrefs.SetInt("PlayGame_FrisbeePVP_1_1", playCount);
            Debug.Log("飞盘");
        }

        // The counters are raised before this check, so a press that fails here still counts.
        if (FirebaseDBManager.Instance.CheckNetwork() == false) {
			Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchor").GetComponent<Dialogue>();
			dlg.Init(string.Empty, null, Localization.Get("checkConnect"), "yes", string.Empty, null, false, string.Empty, string.Empty);
			return;
		} else {
			// Only the fee check happens here; the fee is actually consumed later, in WaitProfile.
			DCCost reward = AppData.Instance.matchRewardCost[DataClass.Instance.gameData.matchRewardIndex];
			bool isEnough = DataClass.Instance.userData.IsExistCost(reward);
			if(isEnough == true) {
				// Tab 1 on both selectors shows the searching view; tab 2 is set once an opponent
				// is shown.
				vsSelect.TabSelect(1);
				buttonSelect.TabSelect(1);

				GameObjectProvider.Instance.StartupObject(DCObjectType.loading.ToString(), null);

				vsIconImage.sprite = SpriteProvider.Instance.GetSprite("sample-wating");
				vsAnim.Play("loading");

				playInfoAnim.Play("play", 0, 0f);

				// On "A", if the screen is still active, it listens for VSPlayerChange and starts
				// the 7-second fallback. On "B", it loads the opponent's data, then shows it after
				// up to 1 second or falls back to the timeout if loading fails. Any other type
				// goes straight to the timeout.
				FirebaseDBManager.Instance.EnterRoom((string type) => {
					if(type.Equals("A")) {
						if(gameObject.activeSelf == true) {
							FirebaseDBManager.Instance.OnVSPlayerChange.OnAction += VSPlayerChange;
							// Started by name so that StopCoroutine("WaitOtherPlyer") in
							// VSPlayerChange can find it.
							StartCoroutine("WaitOtherPlyer");
						}
					} else if(type.Equals("B")) {
						FirebaseDBManager.Instance.LoadUserData((bool success) => {
							Debug.Log("success:" + success);

							if(success == true) { StartCoroutine(WaitProfile(1f)); } else { StartCoroutine(WaitOtherPlyer()); }
						});
					} else {
						StartCoroutine(WaitOtherPlyer());
					}
				});
			} else {
				Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchor").GetComponent<Dialogue>();
				// Coin fees show costSpr[0] and every other type shows costSpr[1], the same
				// mapping UpdateMatchReward uses.
				if(reward.type == DCCostType.coin) {
					dlg.Init(string.Empty, costSpr[0], Localization.Get("notEnoughGameFee"), "yes", string.Empty, null, false, string.Empty, string.Empty);	
				} else {
					dlg.Init(string.Empty, costSpr[1], Localization.Get("notEnoughGameFee"), "yes", string.Empty, null, false, string.Empty, string.Empty);
				}
				return;
			}
		}
	}

	public void ButtonAct_Leaerboard() {
		// The leaderboard is blocked only while the vs state is active and a match is under way; a
		// mode outside the three cases opens nothing.
		if(GameControl.Instance.fsm.ActiveStateName.Equals("vs") == false || DataClass.Instance.gameData.isVSPlay == false) {
			switch(DataClass.Instance.gameData.selectedGameMode) {
				case DCGameMode.AirGun:
					GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_AIRGUN");
					break;
				case DCGameMode.ShotGun:
					GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_SHOTGUN");
					break;
				case DCGameMode.AirPistol:
					GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_AIRPISTOL");
					break;
			}
		} else {
			return;
		}
	}

	public void ButtonAct_ToggleObject(string toggleObjectName) {
		// Same guard as the leaderboard button.
		if(GameControl.Instance.fsm.ActiveStateName.Equals("vs") == true && DataClass.Instance.gameData.isVSPlay == true) {
			return;
		} else {
			// A missing object is ignored; an active object is closed and an inactive one is
			// started.
			GameObject toggleObj = GameObjectProvider.Instance.GetObject(toggleObjectName);

			if(toggleObj != null) {
				if(toggleObj.activeSelf == true) {
					GameObjectProvider.Instance.QuitObject(toggleObj);
				} else {
					GameObjectProvider.Instance.StartupObject(toggleObj, null);
				}
			}
		}
	}

	/// <summary>
	/// Settings changes arrive with a key name, and only "flagCode" refreshes the local flag.
	/// </summary>
	private void UpdateFlagCode(string code) {
		if(code.Equals("flagCode") == true) { playerFlagImage.sprite = Resources.Load<Sprite>(string.Format("flag/tex-flag-{0}", SettingData.Instance.nationFlagCode)); }
	}

	private void UpdateMatchReward(int rewardIndex) {
		DCCost currentReward = AppData.Instance.matchRewardCost[rewardIndex];
		// Coin tiers use costSpr[0]; every other cost type uses costSpr[1].
		costImage[0].sprite = currentReward.type != DCCostType.coin? costSpr[1] : costSpr[0];
		costImage[1].sprite = currentReward.type != DCCostType.coin? costSpr[1] : costSpr[0];
		feeText.text = AppData.Instance.matchRewardCost[rewardIndex].amount.ToString("N0");
		// The reward is twice the fee: a tier amount of 1500 shows a fee of 1,500 and a reward of
		// 3,000, grouped by N0 with the current culture's separator.
		matchRewardText.text = (AppData.Instance.matchRewardCost[rewardIndex].amount * 2).ToString("N0");
	}

	/// <summary>
	/// Re-runs UpdateUI so the title is fetched again from Localization.
	/// </summary>
	private void OnLocalize() { UpdateUI(); }

	private void UpdateUI() {
		UserData userData = DataClass.Instance.userData;
		GameData gameData = DataClass.Instance.gameData;

		// Any mode other than AirGun or ShotGun falls through to the pistol title key and total.
		titleText.text = Localization.Get(gameData.selectedGameMode == DCGameMode.AirGun? "airgun" : gameData.selectedGameMode == DCGameMode.ShotGun? "skeetShotgun" : "airPistol");
		totalMatchRewardText.text = string.Format("{0:N0}", gameData.selectedGameMode == DCGameMode.AirGun? userData.airgunVSTotalReward :
			gameData.selectedGameMode == DCGameMode.ShotGun? userData.shotgunVSTotalReward : userData.airpistolVSTotalReward);	
	}

	private void BackEvent() {
		switch(DataClass.Instance.gameData.selectedGameMode) {
			case DCGameMode.AirGun:
				GameControl.Instance.fsm.SendEvent("BACK_AIRGUN");
				break;
			case DCGameMode.ShotGun:
				GameControl.Instance.fsm.SendEvent("BACK_SHOTGUN");
				break;
			case DCGameMode.AirPistol:
				GameControl.Instance.fsm.SendEvent("BACK_AIRPISTOL");
				break;
		}

		if(DataClass.Instance.ResotoreBoostCost() == true) { DataClass.Instance.SaveUserData(); }
	}

	/// <summary>
	/// Unsubscribes first, so later player changes cannot start a second load.
	/// </summary>
	private void VSPlayerChange(string name) {
		Debug.Log("VSPlayerChange : " + name);
		FirebaseDBManager.Instance.OnVSPlayerChange.OnAction -= VSPlayerChange;

		FirebaseDBManager.Instance.LoadUserData((bool success) => {
			// On success the waiting WaitOtherPlyer stops, so the fee is taken once; on failure it still
			// times out.
			if(success == true) { StopCoroutine("WaitOtherPlyer"); StartCoroutine(WaitProfile(1f)); }
		});
	}

	private IEnumerator VirtualCharacter() {
		yield return new WaitForSeconds(1f);
        DataClass.Instance.gameData.vsPlayerData = new CharacterData(true, true);

		GameServiceManager.Instance.LoadProfileIcon(DataClass.Instance.gameData.vsPlayerData.avatarURL);

		DCCost cost = AppData.Instance.matchRewardCost[DataClass.Instance.gameData.matchRewardIndex];
		DataClass.Instance.userData.ConsumeCost(cost);

		DataClass.Instance.SaveUserData();

		yield return new WaitForSeconds(1f);

		vsAnim.Play("online");

		DataClass.Instance.gameData.isVSReady = DataClass.Instance.gameData.vsPlayerData.isBot;
		DataClass.Instance.gameData.isVSPlay = true;
		vsNameText.text = DataClass.Instance.gameData.vsPlayerData.name;
		vsFlagImage.sprite = Resources.Load<Sprite>(string.Format("flag/tex-flag-{0}", DataClass.Instance.gameData.vsPlayerData.flagCode));

		if(GameServiceManager.Instance.IsProfileIcon(DataClass.Instance.gameData.vsPlayerData.avatarURL) == false) {
			GameServiceManager.Instance.LoadProfileIcon(DataClass.Instance.gameData.vsPlayerData.avatarURL);
			yield return new WaitForSeconds(1f);
		}

		GameObjectProvider.Instance.QuitObject(DCObjectType.loading.ToString());

		buttonSelect.TabSelect(2);

		vsIconImage.sprite = GameServiceManager.Instance.GetProfileIcon(DataClass.Instance.gameData.vsPlayerData.avatarURL, "sample-icon1");
	}

	private IEnumerator WaitOtherPlyer() {
		// After 7 seconds with no opponent, it drops the VSPlayerChange handler and uses a new
		// CharacterData(true, false) as the opponent.
		yield return new WaitForSeconds(7f);

		FirebaseDBManager.Instance.OnVSPlayerChange.OnAction -= VSPlayerChange;
        DataClass.Instance.gameData.vsPlayerData = new CharacterData(true, false);
        StartCoroutine(WaitProfile(1f));
	}

	private IEnumerator WaitProfile(float time) {
		// The fee is consumed and saved before any wait, so it is spent even if the icon-load
		// delay follows.
		DCCost cost = AppData.Instance.matchRewardCost[DataClass.Instance.gameData.matchRewardIndex];
		DataClass.Instance.userData.ConsumeCost(cost);

		DataClass.Instance.SaveUserData();

		FirebaseDBManager.Instance.RemoveRoomPart();

		vsAnim.Play("online");
		// isVSReady copies the opponent's isBot flag, so a bot opponent counts as ready at once.
		DataClass.Instance.gameData.isVSReady = DataClass.Instance.gameData.vsPlayerData.isBot;
		DataClass.Instance.gameData.isVSPlay = true;

		GameObjectProvider.Instance.QuitObject(DCObjectType.loading.ToString());

		vsNameText.text = DataClass.Instance.gameData.vsPlayerData.name;
		vsFlagImage.sprite = Resources.Load<Sprite>(string.Format("flag/tex-flag-{0}", DataClass.Instance.gameData.vsPlayerData.flagCode)); 

		// A load starts and the coroutine waits time seconds only when the avatar isn't already
		// available; afterwards the icon is fetched, with "sample-icon1" as the fallback key.
		if(GameServiceManager.Instance.IsProfileIcon(DataClass.Instance.gameData.vsPlayerData.avatarURL) == false) {
			GameServiceManager.Instance.LoadProfileIcon(DataClass.Instance.gameData.vsPlayerData.avatarURL);
			yield return new WaitForSeconds(time);
		}

		buttonSelect.TabSelect(2);

		vsIconImage.sprite = GameServiceManager.Instance.GetProfileIcon(DataClass.Instance.gameData.vsPlayerData.avatarURL, "sample-icon1");
	}
}
