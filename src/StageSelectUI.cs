/*
 * Pages through groups of ten stages for one game mode and fills the stage slots for the current
 * group. Once the game has started, OnEnable loads the selected season's stage list and opens the
 * group that holds the user's focus stage. Next and Prev move between groups 0 and 9 and redraw
 * the slots.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;

public class StageSelectUI : MonoBehaviour
{
    public DCGameMode gameMode;
    public StageSlotUI[] stageSlot;
    public Text matchNumText;
    public Button prevButton;
    public Button nextButton;
    private List<StageData> currentStageList;
    private int currentMatchNum;

    void OnEnable()
    {
        if (StartFlag.isStart)
        {
            UserData user = DataClass.Instance.userData;
            GameData game = DataClass.Instance.gameData;
            int seasonNum = game.selectedSeason;
            currentStageList = user.GetSeasonData(gameMode)[seasonNum].stageList;

            int focusStage = user.GetFocusStage(gameMode, seasonNum);
            // For example, focus stage 37 opens group 3.
            currentMatchNum = focusStage/10;

            UpdateUI();
        }
    }
    void OnLocalize()
    {
        UpdateUI();
    }

    void UpdateUI()
    {
        // Each button is enabled only while a move in its direction is possible, and the label
        // counts groups from 1.
        this.prevButton.interactable = currentMatchNum > 0;
        this.nextButton.interactable = currentMatchNum < 9;
        matchNumText.text = string.Format("{0} {1}",Localization.Get("stage"),(currentMatchNum + 1));
        int baseStageNum = currentMatchNum * 10;//이 메치가 시작되는 기본 넘버 ex) 0,10,20

        for (int i = 0; i < stageSlot.Length; i++)
        {
            // Slot i shows stage i of the group, so slot 4 in group 2 is stage 24. Each slot looks
            // up its own data in Init.
            stageSlot[i].Init(gameMode,i + baseStageNum);
        }
    }

    public void ButtonAct_Next()
    {
        // The clamp keeps the last group in place, though the slots are still redrawn.
        this.currentMatchNum = Mathf.Clamp(this.currentMatchNum + 1, 0, 9);
        
        UpdateUI();
    }

    public void ButtonAct_Prev()
    {
        if (this.currentMatchNum > 0)
        {
            this.currentMatchNum--;
            UpdateUI();
        }
    }

}
