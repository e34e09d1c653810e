using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the current stage's mission texts and stars, and refreshes them when mission data changes.
/// </summary>
public class MissionInfoUI : MonoBehaviour
{
    public Text[] missionText;
    public GameObject[] missionStarMark;

    StageData stageData;

    private void OnEnable()
    {
        if (StartFlag.isStart == true && DataClass.Instance != null)
        {
            DataClass.Instance.OnMissionDataChange.OnAction += UpdateUI;
            UpdateUI();
        }
        
    }

    private void OnDisable()
    {
        if (StartFlag.isStart == true && DataClass.Instance != null)
        {
            DataClass.Instance.OnMissionDataChange.OnAction -= UpdateUI;
        }
    }

    void UpdateUI()
    {
        // The stage is looked up once and cached, so a later change of recent stage is not picked
        // up.
        if (stageData == null)
        {
            var userData = DataClass.Instance.userData;
            var seasonData = userData.GetSeasonData()[userData.GetRecentSeasonNum()];

            stageData = seasonData.stageList[userData.GetRecentStageNum()];
        }

        // Missions beyond the Text or star arrays are skipped; missionClearFlag needs at least as
        // many entries as missionList.
        for (int i = 0; i < stageData.missionList.Count; ++i)
        {
            if (this.missionText != null && this.missionText.Length > i)
            {
                this.missionText[i].text = stageData.missionList[i].GetMissionString();
            }

            if (this.missionStarMark != null && this.missionStarMark.Length > i)
            {
                // A cleared mission shows a full white star; others show at 20% alpha.
                this.missionStarMark[i].GetComponent<Image>().color = (stageData.missionClearFlag[i] == true) ? Color.white : new Color(1, 1, 1, 0.2f);
            }
        }
    }

}
