/*
 * Holds one stage's progress and its three generated missions. The constructor picks mission
 * targets for each game mode, scaled by the stage's position within its group of ten. GetStarNum
 * counts cleared missions, and GetTotalStarInMatch sums them over one group of ten stages.
 * GetLastPlayableData finds the unlocked stage with the highest index.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class StageData
{
    public DCGameMode gameMode;
    public int stageNum;
    public float maxScore;
    public List<MissionData> missionList;
    public List<bool> missionClearFlag;//3개의 미션을 클리어했는지 판단
    public int tryNum;
    public int finalRank;
    public bool isPlayable;
    public StageData(DCGameMode gameMode,int stageNum,bool isPlayable = false)
    {
        this.gameMode = gameMode;
        this.stageNum = stageNum;
        this.isPlayable = isPlayable;
        // For example, stageNum 23 gives stageIndex 3, so stageIndex runs from 0 to 9 within each
        // group.
        int stageIndex = stageNum % 10;//match안에서의 스테이지넘버 자릿수 추출

        missionList = new List<MissionData>();
        switch(gameMode)
        {
            case DCGameMode.AirGun:        
                // The integer Random.Range excludes its upper bound. At stageIndex 0 the Lerp
                // gives 2, so the target is always 1; at stageIndex 9 it gives 4, so the target is
                // 1 to 3.
                missionList.Add(new MissionData(MissionData.MissionType.Bullseye
                ,Random.Range(1,Mathf.RoundToInt(Mathf.Lerp(2,4,(float)stageIndex/(float)9))),0));
                // The second argument, Random.Range(5, 9), yields 5 to 8. The third is 1 at
                // stageIndex 0 and 1 to 5 at stageIndex 9.
                missionList.Add(new MissionData(MissionData.MissionType.SpecScore
                , Random.Range(5, 9), Random.Range(1, Mathf.RoundToInt(Mathf.Lerp(2, 6, (float)stageIndex / (float)9)))));
                missionList.Add(new MissionData(MissionData.MissionType.TargetScore
                , 60, 0));
                break;
            case DCGameMode.ShotGun:
                // At stageIndex 0 this is Random.Range(2, 3), which is always 2. At stageIndex 9
                // it ranges from 2 to 7.
                missionList.Add(new MissionData(MissionData.MissionType.ContinueShot
                , Random.Range(2, Mathf.RoundToInt(Mathf.Lerp(3, 8, (float)stageIndex / (float)9))), 0));
                missionList.Add(new MissionData(MissionData.MissionType.PerfectDouble
                , Random.Range(1, Mathf.RoundToInt(Mathf.Lerp(2, 5, (float)stageIndex / (float)9))), 0));
                // Ranges from 1 at stageIndex 0 up to 1 to 8 at stageIndex 9.
                missionList.Add(new MissionData(MissionData.MissionType.PerfectHit,
                Random.Range(1, Mathf.RoundToInt(Mathf.Lerp(2, 9, (float)stageIndex / (float)9))), 0));
                break;
            case DCGameMode.AirPistol:
                missionList.Add(new MissionData(MissionData.MissionType.Bullseye
               , Random.Range(1, Mathf.RoundToInt(Mathf.Lerp(2, 4, (float)stageIndex / (float)9))), 0));
                missionList.Add(new MissionData(MissionData.MissionType.SpecScore
                , Random.Range(5, 9), Random.Range(1, Mathf.RoundToInt(Mathf.Lerp(2, 6, (float)stageIndex / (float)9)))));
                missionList.Add(new MissionData(MissionData.MissionType.TargetScore
                , 60, 0));
                break;
        }
        
        // There are always three flags, one for each mission of the listed modes. A mode not in
        // the switch gets an empty mission list but still three flags.
        missionClearFlag = new List<bool>();
        for(int i = 0; i < 3; i++)
        {
            missionClearFlag.Add(false);
        }

        maxScore = 0;
        finalRank = 0;
    }

    public int GetStarNum()
    {
        if(missionClearFlag == null)
        {
            return 0;
        }
        int returnVal = 0;
        for (int i = 0; i < missionClearFlag.Count; i++ )
        {
            if(missionClearFlag[i] == true)
            {
                returnVal++;
            }
        }
        return returnVal;
    }

    public static int GetTotalStarInMatch(List<StageData> stageList,int matchNum)
    {
        if(stageList == null)
        {
            return 0;
        }

        // matchNum 2 covers indices 20 to 29, and the loop stops early if the list is shorter.
        int baseStageNum = matchNum * 10;
        int returnVal = 0;
        for (int i = 0; i < 10; i++)
        {
            if(i + baseStageNum >= stageList.Count)
            {
                break;
            }
            returnVal += stageList[i + baseStageNum].GetStarNum();
        }
        return returnVal;
    }

    public static StageData GetLastPlayableData(List<StageData> stageList)
    {
        if (stageList == null)
        {
            return null;
        }

        StageData returnVal = null;
        // The result keeps being overwritten, so it is the playable stage with the highest index,
        // or null if none is playable.
        for (int i = 0; i < stageList.Count; i++)
        {
            if(stageList[i].isPlayable == true)
            {
                returnVal = stageList[i];
            }
        }
        return returnVal;
    }
}
