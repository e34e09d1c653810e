/*
 * Shows and handles the final stage slot of a group of ten. The slot counts as unlocked only when
 * the stage is playable and the stars gathered in the group reach that group's finalStarLimit from
 * SeasonStatic; otherwise it shows the gathered and required counts. Selecting the slot while the
 * stage just before it is playable and this one is not opens a not-enough-stars dialog instead of
 * starting the stage.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class StageFinalSlotUI : StageSlotUI
{
    public DCTab infoTab;
    public Text starGatherText;
    public Image buttonImage;
    public DCTab medalTab;

    public override void UpdateUI()
    {
        UserData user = DataClass.Instance.userData;
        GameData game = DataClass.Instance.gameData;
        int seasonNum = game.selectedSeason;
        List<StageData> currentStageList = user.GetSeasonData(gameMode)[seasonNum].stageList;

        // stageNum / 10 picks the group, so stage 29 uses finalStarLimit[2] and counts stars over
        // stages 20 to 29.
        int starGatherLimit = SeasonStatic.GetSeasonStatic(gameMode,game.selectedSeason).finalStarLimit[stageNum / 10];
        int currentGatheredStarCount = StageData.GetTotalStarInMatch(currentStageList, stageNum / 10);

        // The slot stays grey whenever stars are short, even if the stage is playable. For
        // example, 14 of 20 stars shows "14/20" with "/20" in a smaller size.
        if (stageData == null || stageData.isPlayable == false || currentGatheredStarCount < starGatherLimit)
        {
            // 스타 모으기가 부족하거나, 클리어가 아직 안된 경우

            buttonImage.color = new Color(0.6f, 0.6f, 0.6f);
            infoTab.TabSelect(0);

            starGatherText.text = string.Format( "{0}<size=36>/{1}</size>" ,currentGatheredStarCount, starGatherLimit);

        }
        else
        {
            // 스타 모으기 조건을 만족했고 클리어된 경우

            buttonImage.color = new Color(0.25f, 0.32f, 0.7f);
            // finalRank is used directly as the medal tab index.
            medalTab.TabSelect(stageData.finalRank);
            infoTab.TabSelect(1);
        }
    }

    public override void ButtonAct_Select()
    {
        UserData user = DataClass.Instance.userData;
        GameData game = DataClass.Instance.gameData;
        int seasonNum = game.selectedSeason;
        List<StageData> currentStageList = user.GetSeasonData(gameMode)[seasonNum].stageList;

        // The dialog appears only in this case. In every other case, base.ButtonAct_Select runs,
        // and it acts only on a playable stage.
        if(currentStageList.Count > stageNum - 1 && currentStageList[stageNum-1].isPlayable && (stageData == null || stageData.isPlayable == false))
        {
            Dialogue currentDlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchor").GetComponent<Dialogue>();
            currentDlg.Init(string.Empty, SpriteProvider.Instance.GetSprite("star-big"), Localization.Get("notEnoughStar"), "yes", string.Empty, null, false, string.Empty, string.Empty);
        }
        else
        {
            base.ButtonAct_Select();
        }
        
    }
}
