/*
 * Sets the in-game bottom bar's title text and shows or hides the mission slot and reward-cost
 * panels each time the bar is enabled. It reads the game type, stage type, recent stage number and
 * match reward from DataClass. Both the pause button and BackEvent open the sub-game pause popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class BottomInGameUI : MonoBehaviour 
{
	public Text stageNumText;

	public GameObject missionSlotAnchor;
	public GameObject rewardCostAnchor;
	public DCCostControl rewardCost;

	void OnEnable()
	{
		// Skipped until startup has set StartFlag and DataClass exists, because UpdateUI reads
		// DataClass without further checks.
		if (StartFlag.isStart == true && DataClass.Instance != null)
			UpdateUI ();
	}

	void UpdateUI()
	{
		if (DataClass.Instance.gameData.gameType == GameData.GameType.singleGame) 
		{
			int stageType = DataClass.Instance.GetStageType ();

			rewardCostAnchor.SetActive (false);

			switch (stageType) 
			{
			case 0: // normal stage
				missionSlotAnchor.SetActive (true);
				// The recent stage number holds the round in its tens and the position in its
				// units. For 14, stageNum is 5 and roundNum is 2; positions past the third are
				// shown one lower, so the label reads "2-4".
				int stageNum = DataClass.Instance.userData.GetRecentStageNum () % 10 + 1;
				int roundNum = DataClass.Instance.userData.GetRecentStageNum () / 10 + 1;
				if (stageNum > 3)
					stageNum--;
				stageNumText.text = string.Format ("{0} {1}-{2}", Localization.Get("qualify"), roundNum, stageNum);
				break;
			case 1: // bonus game
				missionSlotAnchor.SetActive (false);
				stageNumText.text = Localization.Get("bonusGame");
				break;
			case 2: // boss stage
				int finalRoundNum = DataClass.Instance.userData.GetRecentStageNum () / 10 + 1;
				missionSlotAnchor.SetActive (false);
				stageNumText.text = string.Format ("{0} {1}", Localization.Get("finalRound"), finalRoundNum);
				break;
			}
		} 
		else 
		{
			// Every game type other than single play shows the current match reward instead of a
			// stage label.
			rewardCostAnchor.SetActive (true);
			rewardCost.Cost = DataClass.Instance.GetCurrentMatchReward ();
			missionSlotAnchor.SetActive (false);

			if (DataClass.Instance.gameData.isRandomBattleMode)
				stageNumText.text = Localization.Get("randomBattle");
			else
				stageNumText.text = Localization.Get("vsPlay");
		}
	}

	void BackEvent()
	{
		ButtonAct_Pause();
	}

	public void ButtonAct_Pause()
	{
		// Does nothing outside a sub-game, where SubGameControl has no instance.
		if (SubGameControl.Instance == null)
			return;
		SubGameControl.Instance.PopInGamePause (true);
	}
}
