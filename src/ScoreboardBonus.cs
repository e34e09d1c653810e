/*
 * Keeps the bonus-game life hearts and total score in step with game data through two events.
 * Handlers are attached on enable and removed on disable. No first draw happens here, so both stay
 * as laid out until an event fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreboardBonus : MonoBehaviour
{
	public GameObject[] lifeHeartObj;

	public Text totalScoreText;

	private void OnEnable()
	{
		if (!(DataClass.Instance == null) && StartFlag.isStart)
		{
			DataClass.Instance.gameData.OnBonusGameHeartChange.OnAction += UpdateHeart;
			DataClass.Instance.gameData.OnScoreDataChange.OnAction += UpdateTotalScore;
		}
	}

	private void OnDisable()
	{
		if (!(DataClass.Instance == null) && StartFlag.isStart)
		{
			DataClass.Instance.gameData.OnBonusGameHeartChange.OnAction -= UpdateHeart;
			DataClass.Instance.gameData.OnScoreDataChange.OnAction -= UpdateTotalScore;
		}
	}

	private void UpdateHeart(int heartCount)
	{
		for (int i = 0; i < lifeHeartObj.Length; i++)
		{
			// Heart i shows while heartCount > i. For example, heartCount 3 shows hearts 0-2, and
			// heartCount 0 or less hides all.
			lifeHeartObj[i].SetActive(heartCount > i);
		}
	}

	private void UpdateTotalScore()
	{
		// The total comes from the game-wide GetTotalScore, not from a single scoreboard entry. It
		// is shown with default float formatting.
		totalScoreText.text = DataClass.Instance.gameData.GetTotalScore().ToString();
	}
}
