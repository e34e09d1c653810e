/*
 * Fills the final-round intro panel from the current stage and season: the mode title, the round
 * number, the rewards for each rank, the medal scores and the first-gold reward. The gold reward
 * tab changes once the stage's finalRank reaches 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartInfoFinalUI : MonoBehaviour
{
    public Text titleText;
    public Text stageNumText;
    public DCTab goldRewardTab;
    public DCCostControl[] rewardCost;
    public DCCostControl firstGoldRewardCost;
    public Text[] medalScoreText;

    void OnEnable()
    {
        if (StartFlag.isStart && DataClass.Instance != null)
        {
            UpdateUI();
        }
    }

    void UpdateUI()
    {
        StageData stagedata = DataClass.Instance.gameData.currentStageData;
        UserData userdata = DataClass.Instance.userData;
        SeasonStatic seasonStatic = DataClass.Instance.gameData.currentSeasonStatic;

        switch (userdata.recentGameMode)
        {
            case DCGameMode.AirGun:
                titleText.text = Localization.Get("airgun");
                break;
            case DCGameMode.ShotGun:
                titleText.text = Localization.Get("skeetShotgun");

                break;
            case DCGameMode.AirPistol:
                titleText.text = Localization.Get("airPistol");

                break;
        }

        // The round is the recent stage's group counted from 1, so stage 29 shows round 3.
        stageNumText.text = string.Format("{0} {1}",Localization.Get("finalRound"),userdata.GetRecentStageNum()/10 + 1);

        // rewardCost[i] reads finalRankReward[i], so that array needs at least as many entries.
        // medalScoreText reads AppData.medalScore by index in the same way.
        for(int i = 0; i < rewardCost.Length;i++)
        {
            rewardCost[i].Cost = seasonStatic.finalRankReward[i];
        }

        for(int i = 0; i < medalScoreText.Length; i++)
        {
            medalScoreText[i].text = string.Format("{0} <size=42>+{1}</size>",Localization.Get("medalScore"),AppData.Instance.medalScore[i]);
        }
        firstGoldRewardCost.Cost = seasonStatic.firstGoldReward;
        // finalRank 3 or higher selects tab 1, and lower ranks select tab 0.
        goldRewardTab.TabSelect(stagedata.finalRank >= 3 ? 1 : 0);

	}
}
