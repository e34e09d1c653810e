/*
 * Selects a pause-screen info tab on enable: tab 3 for vs games, otherwise the current stage
 * type's index.
 */
using UnityEngine;

public class GamePauseUI : MonoBehaviour
{
	public DCTab pauseInfoTab;

	private void OnEnable()
	{
		if (StartFlag.isStart && !(DataClass.Instance == null))
		{
			UpdateUI();
		}
	}

	private void UpdateUI()
	{
		if (DataClass.Instance.gameData.gameType == GameData.GameType.vsGame)
		{
			pauseInfoTab.TabSelect(3);
		}
		else
		{
			pauseInfoTab.TabSelect(DataClass.Instance.GetStageType());
		}
	}
}
