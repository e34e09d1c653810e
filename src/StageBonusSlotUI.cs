/*
 * Shows a bonus stage slot. It is grey with info tab 0 when there is no stage data or the stage is
 * not yet playable, and a warm yellow with tab 1 otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageBonusSlotUI : StageSlotUI
{
    public DCTab infoTab;
    public Image buttonImage;
    public override void UpdateUI()
    {
        
        if(stageData == null || stageData.isPlayable == false)
        {         
            buttonImage.color = new Color(0.6f,0.6f,0.6f);
            infoTab.TabSelect(0);
        }
        else
        {
            buttonImage.color = new Color(1f, 0.75f, 0.03f);
            infoTab.TabSelect(1);
        }
    }
}
