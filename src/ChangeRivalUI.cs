/*
 * Applies a chosen rival-reward index as the current match reward and closes the panel, but only
 * for an index at or below the user's MaxVsReward. Locked indexes are ignored and the panel stays
 * open.
 */
using UnityEngine;

public class ChangeRivalUI : MonoBehaviour 
{
	public void ButtonAct_Select(int rewardIndex)
	{
		int myMaxReward = DataClass.Instance.userData.MaxVsReward;

		if (rewardIndex <= myMaxReward) {
			DataClass.Instance.gameData.MatchRewardIndex = rewardIndex;

			GameObjectProvider.Instance.QuitObject (this.gameObject);
		}
	}
}
