using UnityEngine;

public class ChangeRivalUI : MonoBehaviour 
{
	public void ButtonAct_Select(int num)
	{
		int myMaxReward = DataClass.Instance.userData.MaxVsReward;

		// Only indexes up to the unlocked max can be chosen, and choosing one closes this panel.
		if (num <= myMaxReward) {
			DataClass.Instance.gameData.MatchRewardIndex = num;

			GameObjectProvider.Instance.QuitObject (this.gameObject);
		}
	}
}
