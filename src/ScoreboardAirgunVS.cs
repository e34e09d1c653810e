/*
 * Shows a two-player airgun versus scoreboard with names, icons, flags, totals and shot markers,
 * and switches to a shoot-off layout on request. OnEnable subscribes UpdateUI to final score
 * changes and UpdateModeUI to shoot-off mode changes, then draws both players. The isShootOffMode
 * field is shared state: UpdateModeUI sets it and UpdateUI reads it to choose a layout.
 * Subscription and setup only happen when DataClass exists and StartFlag.isStart is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreboardAirgunVS : MonoBehaviour
{
	public GameObject[] shotCountObj;

	public Text playerNameText;

	public Image playerIconImage;

	public Image playerFlagImage;

	public Text vsNameText;

	public Image vsIconImage;

	public Image vsFlagImage;

	public Text[] scoreText;

	public GameObject shootOffModeMark;

	private bool isShootOffMode;

	private void OnEnable()
	{
		if (!(DataClass.Instance == null) && StartFlag.isStart)
		{
			// The flag is cleared before the first UpdateUI calls, so the initial draw uses the
			// regular six-shot layout.
			isShootOffMode = false;
			DataClass.Instance.gameData.OnScoreDataFinalChange.OnAction += UpdateUI;
			DataClass.Instance.gameData.OnShootOffModeChange.OnAction += UpdateModeUI;
			for (int i = 0; i < 2; i++)
			{
				UpdateUI(i);
			}
			playerNameText.text = "射击玩家";
			playerIconImage.sprite = GameServiceManager.Instance.GetProfileIcon(DataClass.Instance.gameData.playerData.avatarURL, "sample-icon1");
			// The sprite path is built from the local nation flag code, as flag/tex-flag-{code},
			// and is loaded from Resources.
			playerFlagImage.sprite = Resources.Load<Sprite>(string.Format("flag/tex-flag-{0}", SettingData.Instance.nationFlagCode));
			vsNameText.text = DataClass.Instance.gameData.vsPlayerData.name;
			vsIconImage.sprite = GameServiceManager.Instance.GetProfileIcon(DataClass.Instance.gameData.vsPlayerData.avatarURL, "sample-icon1");
			vsFlagImage.sprite = Resources.Load<Sprite>(string.Format("flag/tex-flag-{0}", DataClass.Instance.gameData.vsPlayerData.flagCode));
			// This hides the shoot-off mark and clears the stored mode. ResetAllShotCount then
			// hides all markers that the earlier UpdateUI calls turned on.
			UpdateModeUI(isShootOffMode: false);
			ResetAllShotCount();
		}
	}

	private void OnDisable()
	{
		if (!(DataClass.Instance == null) && StartFlag.isStart)
		{
			DataClass.Instance.gameData.OnScoreDataFinalChange.OnAction -= UpdateUI;
			DataClass.Instance.gameData.OnShootOffModeChange.OnAction -= UpdateModeUI;
		}
	}

	private void ResetAllShotCount()
	{
		for (int i = 0; i < shotCountObj.Length; i++)
		{
			shotCountObj[i].SetActive(value: false);
		}
	}

	/// <summary>
	/// Only the mark and the stored flag change here; markers are redrawn in the new layout on the
	/// next UpdateUI call.
	/// </summary>
	private void UpdateModeUI(bool isShootOffMode)
	{
		shootOffModeMark.SetActive(isShootOffMode);
		this.isShootOffMode = isShootOffMode;
	}

	/// <summary>
	/// Markers 0 to 11 form the regular layout, six per player, at l + playerIndex * 6. Markers 12
	/// to 15 form the shoot-off layout, two per player, at 12 + j + playerIndex * 2. For example,
	/// player 1 uses 6 to 11 in regular mode and 14 to 15 in shoot-off mode. Each branch hides the
	/// other layout's markers for this player before it shows its own.
	/// </summary>
	private void UpdateUI(int playerIndex)
	{
		GameData gameData = DataClass.Instance.gameData;
		scoreText[playerIndex].text = gameData.scoreboardList[playerIndex].GetTotalScore().ToString("0.0");
		// A negative shotCount shows the total in red.
		scoreText[playerIndex].color = ((gameData.scoreboardList[playerIndex].shotCount < 0) ? Color.red : Color.white);
		if (isShootOffMode)
		{
			for (int i = 0; i < 6; i++)
			{
				shotCountObj[i + playerIndex * 6].SetActive(value: false);
			}
			for (int j = 0; j < 2; j++)
			{
				shotCountObj[12 + j + playerIndex * 2].SetActive(j < gameData.scoreboardList[playerIndex].shotCount);
				shotCountObj[12 + j + playerIndex * 2].GetComponent<Image>().color = ((!gameData.scoreboardList[playerIndex].IsPerfectShot(j)) ? Color.white : Color.yellow);
			}
			return;
		}
		for (int k = 0; k < 2; k++)
		{
			shotCountObj[12 + k + playerIndex * 2].SetActive(value: false);
		}
		for (int l = 0; l < 6; l++)
		{
			shotCountObj[l + playerIndex * 6].SetActive(l < gameData.scoreboardList[playerIndex].shotCount);
			shotCountObj[l + playerIndex * 6].GetComponent<Image>().color = ((!gameData.scoreboardList[playerIndex].IsPerfectShot(l)) ? Color.white : Color.yellow);
		}
	}
}
