/*
 * One selectable rival-reward slot in the change-rival list. It shows twice the configured match
 * reward and picks a tab for unlocked, next-to-unlock or locked. It listens to the user's
 * MaxVsReward event while enabled so the display stays current. Selection is passed on to
 * ChangeRivalUI, and unlocking goes through a cost dialogue.
 */
using UnityEngine;

public class ChangeRivalSlotUI : MonoBehaviour 
{
	public ChangeRivalUI activator;
	public int vsRewardIndex;
	public UnityEngine.UI.Text rewardText;
	public DCTab rewardTab;

	void OnEnable()
	{
		if (DataClass.Instance != null && StartFlag.isStart == true) 
		{
			UpdateUI ();
			// Subscribed here and removed in OnDisable under the same guard, so the handler is not
			// left attached after the slot is disabled.
			DataClass.Instance.userData.OnMaxVsReward.OnAction += OnMaxVsReward;
		}
	}

	void OnDisable()
	{
		if (DataClass.Instance != null && StartFlag.isStart == true)
			DataClass.Instance.userData.OnMaxVsReward.OnAction -= OnMaxVsReward;
	}

	void OnMaxVsReward(int maxReward) {
		UpdateUI ();
	}

	void UpdateUI()
	{
		int myMaxReward = DataClass.Instance.userData.MaxVsReward;

		rewardText.text = (AppData.Instance.matchRewardCost [vsRewardIndex].amount * 2).ToString ("N0");

		// With MaxVsReward 2, slots 0 to 2 show tab 0, slot 3 shows tab 1, and slot 4 and above
		// show tab 2.
		if (vsRewardIndex <= myMaxReward) {
			rewardTab.TabSelect (0);
		} else if (vsRewardIndex == myMaxReward + 1) {
			rewardTab.TabSelect (1);
		} else {
			rewardTab.TabSelect (2);
		}
	}

	public void ButtonAct_Select()
	{
		activator.ButtonAct_Select (vsRewardIndex);
	}

	public void ButtonAct_Unlock()
	{
		UserData user = DataClass.Instance.userData;
		int myMaxReward = user.MaxVsReward;

		// Only the slot right after the highest unlocked one can be unlocked, so rewards unlock in
		// order.
		if (vsRewardIndex == myMaxReward + 1) {
			DialogueCost dlg = PrefabProvider.Instance.InstancePrefab ("dlgCost", null, "UIAnchorOver").GetComponent<DialogueCost> ();
			dlg.Init (string.Empty, SpriteProvider.Instance.GetSprite ("icon-unlock"), Localization.Get ("unlockDlg"), "yes", "no",
				AppData.Instance.vsRewardUnlockCost [vsRewardIndex], ActionUnlock, false, string.Empty, string.Empty);
		}
	}

	private void ActionUnlock(int selectNum)
	{
		// Only choice 0 proceeds; any other dialogue result returns without charging.
		if (selectNum != 0)
			return;

		UserData user = DataClass.Instance.userData;
		int myMaxReward = user.MaxVsReward;

		// Checked again because the unlock level may have changed while the dialogue was open.
		if (vsRewardIndex == myMaxReward + 1) {
			// The level is raised and saved only when the cost is actually consumed; otherwise the
			// not-enough-credit dialogue is shown for the same cost.
			if (user.ConsumeCost (AppData.Instance.vsRewardUnlockCost [vsRewardIndex])) {
				user.MaxVsReward = vsRewardIndex;
				DataClass.Instance.SaveUserData ();
			} else {
				NotEnoughCredit.PopNotEnoughDlg (AppData.Instance.vsRewardUnlockCost [vsRewardIndex]);
			}
		}
	}
}
