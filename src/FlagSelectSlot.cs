/*
 * Shows one nation flag in the picker. Init maps the slot index to a flag code, loads its sprite
 * and label, and highlights the slot when it matches the saved code. A click sends SelectFlag with
 * that index to the activator.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlagSelectSlot : MonoBehaviour {
	GameObject activator;

	public GameObject selectBg;
	public Image flagImage;
	public Text flagText;
	int flagNum;

	public void Init (GameObject _activator, int slotNum) {
		activator = _activator;
		flagNum = slotNum;
		string flagCode = ((FlagCodeEnum)flagNum).ToString ();

		// The slot index is cast to FlagCodeEnum, and the enum name is the flag code compared with
		// the saved setting.
		selectBg.SetActive (flagCode == SettingData.Instance.nationFlagCode);

		if(flagNum == 0)
			flagText.text = "-";
		else
			flagText.text = flagCode.ToUpper ();

		// The "undefined" code loads the "tex-flag-trans" sprite, and every other code loads
		// "tex-flag-" plus the code.
		if(flagCode == "undefined")
			flagImage.sprite = Resources.Load<Sprite> (string.Format ("flag/tex-flag-trans", flagCode));
		else
			flagImage.sprite = Resources.Load<Sprite> (string.Format ("flag/tex-flag-{0}", flagCode));
	}

	public void UpdateUI()
	{
		string flagCode = ((FlagCodeEnum)flagNum).ToString ();
		selectBg.SetActive (flagCode == SettingData.Instance.nationFlagCode);
	}


	public void ButtonAct_select() {
		activator.SendMessage ("SelectFlag", flagNum, SendMessageOptions.DontRequireReceiver);
	}
}
