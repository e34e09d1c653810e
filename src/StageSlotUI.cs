/*
 * Base class for one stage button. Init stores the mode and stage number, looks the stage up in
 * the selected season's list, and calls the overridable UpdateUI. Selecting a playable stage
 * records it as the user's recent mode, season and stage. It also sets the game's current season
 * and stage data and sends SELECT_STAGE to the game control state machine.
 */
using UnityEngine;
using System.Collections.Generic;


public class StageSlotUI : MonoBehaviour
{
    protected DCGameMode gameMode;
    protected int stageNum;
    protected StageData stageData;

    public void Init(DCGameMode gameMode,int stageNum)
    {
        UserData user = DataClass.Instance.userData;
        GameData game = DataClass.Instance.gameData;
        int seasonNum = game.selectedSeason;
        this.gameMode = gameMode;
        this.stageNum = stageNum;
        List<StageData> stageList = user.GetSeasonData(gameMode)[seasonNum].stageList;
        // A stage number past the end of the list leaves stageData null, which the subclasses show
        // as locked.
        if(stageList == null || stageNum >= stageList.Count)
        {
            stageData = null;
        }
        else
        {
            stageData = stageList[stageNum];
        }        
        UpdateUI();
    }

    public virtual void UpdateUI()
    {

    }

    public virtual void ButtonAct_Select()
    {
        // Presses on locked or missing stages are ignored.
        if (stageData != null && stageData.isPlayable)
        {
            UserData user = DataClass.Instance.userData;
            GameData game = DataClass.Instance.gameData;
            user.recentGameMode = gameMode;
            user.SetRecentSeasonNum(gameMode, game.selectedSeason);
            user.SetRecentStageNum(gameMode, stageNum);
            game.currentSeasonStatic = SeasonStatic.GetSeasonStatic(gameMode, game.selectedSeason);
            game.currentSeasonData = user.GetSeasonData(gameMode)[game.selectedSeason];
            // The stage is looked up by the same stageNum index that Init used for stageData.
            game.currentStageData = game.currentSeasonData.stageList[stageNum];
            GameControl.Instance.fsm.SendEvent("SELECT_STAGE");
        }
    }
}
