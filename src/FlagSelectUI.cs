/*
 * Runs the flag picker. On enable it scrolls near the saved flag and initializes every slot. A
 * selection saves the new code, refreshes only the old and new slots, and raises a "flagCode"
 * setting change. Settings are saved on disable.
 */
using UnityEngine;

public class FlagSelectUI : MonoBehaviour {
	public FlagSelectSlot[] flagSelect;

	public Transform scrollAnchor;

	int oldSelectNum;

	void OnEnable() {
		if(DataClass.Instance == null)
			return;

		if(!StartFlag.isStart)
			return;

		// Slot indices must equal FlagCodeEnum values, since this parsed value later indexes
		// flagSelect.
		oldSelectNum = (int)System.Enum.Parse (typeof(FlagCodeEnum), SettingData.Instance.nationFlagCode);
		// Integer division groups indices in threes, 104 units apart, clamped to 658–2648. Index
		// 30 gives 10 × 104 = 1040, and index 0 is raised to 658.
		float posY = Mathf.Clamp (oldSelectNum / 3 * 104, 658, 2648);
		scrollAnchor.localPosition = new Vector3 (0, posY, 0);

		UpdateUI ();
	}

	void OnDisable()
	{
		SettingData.Instance.SaveSetting ();
	}

	void UpdateUI() {
		for(int i=0; i<flagSelect.Length;i++)
			 flagSelect[i].Init (gameObject, i);
	}

	void SelectFlag(int selectNum) {
		// Re-selecting the current flag does nothing, so no change event fires.
		if (selectNum == oldSelectNum)
			return;

		SettingData.Instance.nationFlagCode = ((FlagCodeEnum)selectNum).ToString ();
		flagSelect [oldSelectNum].UpdateUI ();
		flagSelect [selectNum].UpdateUI ();
		oldSelectNum = selectNum;
		SettingData.Instance.OnSettingChange.doAction ("flagCode");
	}
}
