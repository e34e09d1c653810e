/*
 * Shows the final-round shotgun scoreboard for six players, each with a total and four shot
 * markers. On enable it subscribes UpdateUI to final score changes, then draws all six players and
 * sets their names. Events pass a player index back to UpdateUI. Setup is skipped unless DataClass
 * exists and StartFlag.isStart is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreboardShotgunFinal : MonoBehaviour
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
		for (int i = 0; i < 6; i++)
		{
			UpdateUI(i);
		}
		for (int j = 0; j < nameText.Length; j++)
		{
			nameText[j].text = DataClass.Instance.gameData.scoreboardList[j].playerName;
		}
		// This runs after the draw loop, so every marker starts hidden until the next score event.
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
		scoreText[playerIndex].text = gameData.scoreboardList[playerIndex].GetTotalScore().ToString();
		scoreText[playerIndex].color = ((gameData.scoreboardList[playerIndex].shotCount < 0) ? Color.red : Color.white);
		// Each player owns four markers at i + playerIndex * 4; for example, player 2 uses objects
		// 8 to 11.
		for (int i = 0; i < 4; i++)
		{
			shotCountObj[i + playerIndex * 4].SetActive(i < gameData.scoreboardList[playerIndex].shotCount);
			// Red takes precedence: a converted score of 0 or below is red even if the shot is
			// perfect. Otherwise a perfect shot is yellow and any other shot is white.
			shotCountObj[i + playerIndex * 4].GetComponent<Image>().color = ((gameData.scoreboardList[playerIndex].GetProperScore(i) <= 0f) ? Color.red : ((!gameData.scoreboardList[playerIndex].IsPerfectShot(i)) ? Color.white : Color.yellow));
		}
	}
}
