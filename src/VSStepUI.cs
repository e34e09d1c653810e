/*
 * On enable after game start, styles a step banner. The background, the ready label and the
 * shot-count colours switch between normal and shoot-off values according to the game data's
 * shoot-off flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSStepUI : MonoBehaviour {
	public Text shotCountText;
	public Text readyText;

	public Image bgImage;
	public Color normalColor;
	public Color shootOffColor;
	public Color normalTextColor;
	public Color shootOffTextColor;

	void OnEnable() {
		if(StartFlag.isStart) {
			if(DataClass.Instance == null) return;
			UpdateUI();
		}
	}

	void UpdateUI() {
		GameData gameData = DataClass.Instance.gameData;

		bgImage.color = (gameData.IsShootOffMode == false)? normalColor : shootOffColor;
		readyText.text = Localization.Get((gameData.IsShootOffMode == false)? "预备" : "射击");

		shotCountText.color = (gameData.IsShootOffMode == false)? normalTextColor : shootOffTextColor;
		if(gameData.IsShootOffMode) {
			// Shows currentShotCount plus one as enlarged, coloured rich text, e.g. 2 after one
			// recorded shot.
			shotCountText.text = string.Format("准备<size=80><color=#FFee55> {0}</color></size>", (DataClass.Instance.gameData.currentShotCount + 1));
		} else {
			shotCountText.text = "战斗";
		}
	}
}
