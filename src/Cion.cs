/*
 * On click, requests SDK ad "52". Its completion delegate calls Clickcoin and shows twice the
 * current season's clear reward in the result UI.
 */
using System.Collections.Generic;
using UnityEngine;

public class Cion : MonoBehaviour
{
	public void ClickCion()
	{
		UnityCallSDK.Instance.UniversalAds("52", delegate()
		{
			DataClass.Instance.Clickcoin();
			UserData userData = DataClass.Instance.userData;
			List<StageData> stageList = userData.GetSeasonData()[userData.GetRecentSeasonNum()].stageList;
			SeasonStatic seasonStatic = SeasonStatic.GetSeasonStatic(userData.recentGameMode, userData.GetRecentSeasonNum());
			ResultUI.Instance.rewardText.text = (seasonStatic.clearReward.amount * 2).ToString();
		});
	}
}
