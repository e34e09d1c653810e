/*
 * Shows a qualifying stage slot. A locked slot is grey on info tab 0; otherwise it gets the game
 * mode's button color, the displayed stage number and one star object for each cleared mission.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageQualifySlotUI : StageSlotUI
{
    public DCTab infoTab;
    public Image buttonImage;
    public Text stageNumText;
    public GameObject[] missionStarObj;

    public override void UpdateUI()
    {
        if(stageData == null || stageData.isPlayable == false)
        {
            buttonImage.color = new Color(0.6f,0.6f,0.6f);
            infoTab.TabSelect(0);
            return;
        }

        infoTab.TabSelect(1);
        buttonImage.color = AppData.Instance.GetStageBtnColor(gameMode);

        // For example, stageNum 14 gives 5, which is shown as 4. Positions after the final round's
        // slot move down by one.
        int stageIndex = stageNum % 10 + 1;

        if(stageIndex > 3)
        {
            stageIndex--;//결선 라운드가 3에 있으므로
        }

        stageNumText.text = stageIndex.ToString();

        for(int i = 0; i < missionStarObj.Length; i++)
        {
            // missionStarObj must have no more entries than missionClearFlag, which holds three.
            missionStarObj[i].SetActive(stageData.missionClearFlag[i]);
        }
    }
}
