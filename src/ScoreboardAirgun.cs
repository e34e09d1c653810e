using UnityEngine;
using UnityEngine.UI;

public class ScoreboardAirgun : MonoBehaviour
{
	public Text[] scoreText;
	public Text totalScoreText;
	public DCSelect currentShotSelect;
	public GameObject[] missionSpecScoreMarker;

	private SeasonStatic seasonData;

    void OnEnable()
    {
		if (StartFlag.isStart && DataClass.Instance != null)
        {
			// This subscription pairs with the removal in OnDisable, which uses the same guard.
			DataClass.Instance.gameData.OnScoreDataChange.OnAction += new System.Action (this.UpdateUI);
			for (int index = 0; index < this.missionSpecScoreMarker.Length; ++index)
				this.missionSpecScoreMarker [index].SetActive (false);
			// Markers are cleared on every enable. SetMarkMissionSpec turns them on again.
			this.UpdateUI ();
        }
    }

    void OnDisable()
    {
		// A new delegate for the same method and target removes the one added in OnEnable.
		if (StartFlag.isStart && DataClass.Instance != null)
			DataClass.Instance.gameData.OnScoreDataChange.OnAction -= new System.Action (this.UpdateUI);
    }

	public void SetMarkMissionSpec(int markerIndex)
	{
		// A null array or an out-of-range index is ignored.
		if (this.missionSpecScoreMarker == null || markerIndex < 0 || markerIndex >= this.missionSpecScoreMarker.Length)
			return;
		this.missionSpecScoreMarker[markerIndex].SetActive(true);
	}

    private void UpdateUI()
    {
		GameData gameData = DataClass.Instance.gameData;
		float totalScore = gameData.GetTotalScore();

		for (int index = 0; index < this.scoreText.Length; ++index) {
			// Only shots already taken are shown; the other slots are hidden.
			if (index < gameData.currentShotCount) {
				this.scoreText [index].gameObject.SetActive (true);
				this.scoreText [index].text = gameData.scoreboardList [0].GetProperScore (index).ToString ("0");
				// Perfect shots are drawn in yellow.
				this.scoreText [index].color = !gameData.scoreboardList [0].IsPerfectShot (index) ? Color.white : Color.yellow;
			} else
				this.scoreText [index].gameObject.SetActive (false);
		}
		this.currentShotSelect.Select (gameData.currentShotCount, false);
		this.totalScoreText.text = string.Format ("{0}<color=yellow><size=30>/{1}</size></color>", totalScore, gameData.currentSeasonStatic.GetTargetScore (DataClass.Instance.userData.GetRecentStageNum ()));
	}
}
