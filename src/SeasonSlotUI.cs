/*
 * Drives one season button. Init binds the button to a game mode and season index, looks up the
 * matching entry in the user's season list and paints the button from it. A missing or unplayable
 * entry greys the button and shows either the unlock tab, for the next season in order, or tab -1.
 * A playable entry uses the mode colour and tab 1. The select buttons either start a single or
 * versus match through the game FSM or fall into UnlockThisSeason, whose confirm callback spends
 * the unlock cost, appends a playable SeasonData, refreshes the SeasonSelectUI and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SeasonSlotUI : MonoBehaviour
{
	public Image btnImage;
	public Image seasonImage;
	public Text seasonNumText;
	public DCTab infoTab;
    public GameObject seasonNumDisplayObj;
	
	private DCGameMode gameMode;
	private int seasonNum;
	/// <summary>
	/// Null when the user's list has no entry at seasonNum; every handler treats null the same as
	/// an unplayable season.
	/// </summary>
	private SeasonData seasonData;
	
	public void Init(DCGameMode gameMode, int seasonNum)
	{
		this.gameMode = gameMode;
		this.seasonNum = seasonNum;
		List<SeasonData> list = DataClass.Instance.userData.GetSeasonData(gameMode);
		// An index past the end, such as seasonNum 4 with three entries, yields null instead of
		// throwing.
		this.seasonData = ((list != null && seasonNum < list.Count) ? list[seasonNum] : null);
		this.UpdateUI();
	}

	private void OnDisable()
	{
	    // The sprite is released on disable, and Init loads it again through UpdateUI.
	    seasonImage.sprite = null;
	}
	
	private void UpdateUI()
	{
	    seasonImage.sprite = DCResourceProvider.Load<Sprite>(SeasonStatic.GetSeasonStatic(gameMode, seasonNum).showcaseSpriteName);
		List<SeasonData> list = DataClass.Instance.userData.GetSeasonData(gameMode);
		seasonNumText.text = (seasonNum + 1).ToString();
		if (seasonData == null || !seasonData.isPlayable)
		{
			seasonNumText.color = new Color(0.6f, 0.6f, 0.6f, 1f);
			btnImage.color = new Color(0.6f, 0.6f, 0.6f, 1f);
			// A Count equal to seasonNum marks the next season to unlock: with two entries, slot 2
			// shows tab 0 and slots 3 and up show tab -1.
			if (list.Count == seasonNum)
			{
				infoTab.TabSelect(0);
			}
			else
			{
				infoTab.TabSelect(-1);
			}
		    seasonNumDisplayObj.SetActive(true);
		}
		else
		{
			seasonNumText.color = AppData.Instance.GetSeasonBtnColor(gameMode);
			btnImage.color = AppData.Instance.GetSeasonBtnColor(gameMode);
			infoTab.TabSelect(1);
		    seasonNumDisplayObj.SetActive(false);
		}
	}
	
	public void ButtonAct_SelectSingle()
	{
		if (UnityCallSDK.Instance.Number == 1)
		{
			// GetInt returns 0 for a missing key, so the first press stores 1.
			int playCount = PlayerPrefs.GetInt("PlayGame_MusketsMax_1_1");
			playCount++;
			UnityCallSDK.U3dCallSDKGameProgress("PlayGame_MusketsMax_1_1", null, null, null, null);
			PlayerPrefs.SetInt("PlayGame_MusketsMax_1_1", playCount);
			Debug.Log("步枪");
		}
		if (UnityCallSDK.Instance.Number == 2)
		{
			int playCount = PlayerPrefs.GetInt("PlayGame_HandgunsMax_1_1");
			playCount++;
			UnityCallSDK.U3dCallSDKGameProgress("PlayGame_HandgunsMax_1_1", null, null, null, null);
			PlayerPrefs.SetInt("PlayGame_HandgunsMax_1_1", playCount);
			Debug.Log("手枪");
		}
		if (UnityCallSDK.Instance.Number == 3)
		{
			int playCount = PlayerPrefs.GetInt("PlayGame_FrisbeeMax_1_1");
			playCount++;
			UnityCallSDK.U3dCallSDKGameProgress("PlayGame_FrisbeeMax_1_1", null, null, null, null);
			PlayerPrefs.SetInt("PlayGame_FrisbeeMax_1_1", playCount);
			Debug.Log("飞盘");
		}
		UnityCallSDK.U3dCallSDK("905", new object[0]);
		// The counters and SDK calls above run even when the press only leads to the unlock flow.
		if (seasonData == null || !seasonData.isPlayable)
		{
		    UnlockThisSeason();
            return;
		}
	    // Game type and season are written before the FSM event is sent.
	    DataClass.Instance.gameData.gameType = GameData.GameType.singleGame;
	    DataClass.Instance.gameData.selectedSeason = seasonNum;
        GameControl.Instance.fsm.SendEvent("SELECT_SEASON_SINGLE");
    }

	public void ButtonAct_SelectVS()
	{
		if (UnityCallSDK.Instance.Number == 1)
		{
			int playCount = PlayerPrefs.GetInt("PlayGame_MusketsPVP_1");
			playCount++;
			UnityCallSDK.U3dCallSDKGameProgress("PlayGame_MusketsPVP_1", null, null, null, null);
			PlayerPrefs.SetInt("PlayGame_MusketsPVP_1", playCount);
			Debug.Log("步枪");
		}
		if (UnityCallSDK.Instance.Number == 2)
		{
			int playCount = PlayerPrefs.GetInt("PlayGame_HandgunsPVP_1");
			playCount++;
			UnityCallSDK.U3dCallSDKGameProgress("PlayGame_HandgunsPVP_1", null, null, null, null);
			PlayerPrefs.SetInt("PlayGame_HandgunsPVP_1", playCount);
			Debug.Log("手枪");
		}
		if (UnityCallSDK.Instance.Number == 3)
		{
			int playCount = PlayerPrefs.GetInt("PlayGame_FrisbeePVP_1");
			playCount++;
			UnityCallSDK.U3dCallSDKGameProgress("PlayGame_FrisbeePVP_1", null, null, null, null);
			PlayerPrefs.SetInt("PlayGame_FrisbeePVP_1", playCount);
			Debug.Log("飞盘");
		}
		if (seasonData == null || !seasonData.isPlayable)
		{
			UnlockThisSeason();
		    return;
		}
	    DataClass.Instance.gameData.gameType = GameData.GameType.vsGame;
	    DataClass.Instance.gameData.selectedSeason = seasonNum;
        GameControl.Instance.fsm.SendEvent("SELECT_SEASON_VS");
	}

	public void ButtonAct_Select()
	{
		// Unlike the other two handlers, this one never starts a match.
		if (seasonData == null || !seasonData.isPlayable)
		{
			UnlockThisSeason();
		}
	}
	
	private void UnlockThisSeason()
	{
		List<SeasonData> list = DataClass.Instance.userData.GetSeasonData(gameMode);
		// Only the next season in order gets the purchase dialog and a later one gets a message
		// dialog; an index below Count, an entry that exists but is not playable, does nothing.
		if (list.Count == seasonNum)
		{
            DlgUnlockSeason dlg = PrefabProvider.Instance.InstancePrefab("dlg-unlockSeason", null, "UIAnchor").GetComponent<DlgUnlockSeason>();
            dlg.Init(gameMode, seasonNum, this.ActionUnlockSeason, string.Empty, string.Empty);
		}
		else if (seasonNum > list.Count)
		{
            Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchor").GetComponent<Dialogue>();
            dlg.Init(string.Empty, null, Localization.Get("unlockSeason2"), "yes", string.Empty, null, false, string.Empty, string.Empty);
		}
	}

	private void ActionUnlockSeason(int selectNum)
	{
		UserData userData = DataClass.Instance.userData;
		// Only choice 0 acts; any other value leaves everything unchanged.
		if (selectNum == 0)
		{
			if (userData.ConsumeCost(SeasonStatic.GetSeasonStatic(gameMode, seasonNum).unlockCost))
			{
				userData.GetSeasonData().Add(new SeasonData(gameMode, seasonNum, true));
				// Refreshing the select screen re-runs Init on every slot, this one included, so
				// the new entry is picked up.
				SeasonSelectUI seasonSelectUi = GameObject.FindObjectOfType<SeasonSelectUI>();
				if (seasonSelectUi != null)
				{
					seasonSelectUi.UpdateUI();
				}
				// Saved only after a successful purchase; a failed ConsumeCost leaves the season
				// list untouched.
				DataClass.Instance.SaveUserData();
			}
			else
			{
				NotEnoughCredit.PopNotEnoughDlg(SeasonStatic.GetSeasonStatic(gameMode, seasonNum).unlockCost);
			}
		}
	}
}
