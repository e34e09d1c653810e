/*
 * Shows the final-round airgun scoreboard for six players, each with a total score and two shot
 * markers. On enable it subscribes UpdateUI to the final score-change event, then redraws every
 * player and fills in the names. Events then pass a player index back to UpdateUI. Nothing is
 * hooked or drawn unless DataClass exists and StartFlag.isStart is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreboardAirgunFinal : MonoBehaviour
{
	public GameObject[] shotCountObj;
	public Text[] nameText;
	public Text[] scoreText;

	private void OnEnable()
	{
		if (DataClass.Instance == null || !StartFlag.isStart)
		{
			return;
		}
		DataClass.Instance.gameData.OnScoreDataFinalChange.OnAction += UpdateUI;
		// Indices 0 to 5 are drawn, so scoreText and scoreboardList need at least six entries.
		// ResetAllShotCount then runs after this loop, so every marker it turned on is hidden
		// again until the next score event.
		for (int i = 0; i < 6; i++)
		{
			UpdateUI(i);
		}
		for (int j = 0; j < nameText.Length; j++)
		{
			nameText[j].text = DataClass.Instance.gameData.scoreboardList[j].playerName;
		}
		ResetAllShotCount();
	}

	private void OnDisable()
	{
		if (DataClass.Instance == null || !StartFlag.isStart)
		{
			return;
		}
		DataClass.Instance.gameData.OnScoreDataFinalChange.OnAction -= UpdateUI;
	}

	private void ResetAllShotCount()
	{
		for (int i = 0; i < shotCountObj.Length; i++)
		{
			shotCountObj[i].SetActive(value: false);
		}
	}

	private void UpdateUI(int playerIndex)
	{
		GameData gameData = DataClass.Instance.gameData;
		scoreText[playerIndex].text = gameData.scoreboardList[playerIndex].GetTotalScore().ToString("0.0");
		// A negative shotCount turns the total red, and zero or more shows white.
		scoreText[playerIndex].color = ((gameData.scoreboardList[playerIndex].shotCount < 0) ? Color.red : Color.white);
		for (int i = 0; i < 2; i++)
		{
			// Each player owns two markers at i + playerIndex * 2; for example, player 3 uses
			// objects 6 and 7. Marker i shows once more than i shots are recorded, and it turns
			// yellow when that shot counts as perfect.
			shotCountObj[i + playerIndex * 2].SetActive(i < gameData.scoreboardList[playerIndex].shotCount);
			shotCountObj[i + playerIndex * 2].GetComponent<Image>().color = ((!gameData.scoreboardList[playerIndex].IsPerfectShot(i)) ? Color.white : Color.yellow);
		}
	}
}
