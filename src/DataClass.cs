/*
 * Singleton controller for the game session. It loads the saved UserData, starts and ends qualify,
 * bonus, final and vs rounds, and checks mission goals after each shot. It also unlocks following
 * stages and seasons, pays rewards, and reports scores and achievements through
 * GameServiceManager. A round runs as: a Game*Start call, then *ShotResult calls as shots land,
 * then the *Condition methods that decide whether the round or match is over, and finally a
 * Game*End that updates records and calls SaveUserData. It tracks a UTC-7 clock offset, refreshed
 * from NTPTime, to detect a new day in that zone. The DCAction structs at the end are the
 * null-checked events it raises.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DataClass : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake. A later instance destroys its own GameObject, so this reference
    /// keeps pointing at the first one.
    /// </summary>
    public static DataClass Instance = null;

    public UserData userData;
    public GameData gameData;
    public bool isGameEnd = false;
    /// <summary>
    /// Raised by CheckMissionClear each time a mission is newly flagged as cleared.
    /// </summary>
    public DCAction OnMissionDataChange;

    /// <summary>
    /// Difference between local time and the matching UTC-7 instant. DateTime.Now minus this value
    /// gives the current time at UTC-7.
    /// </summary>
    public TimeSpan timeDiffToPDT;

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        Instance = this;
    }

    private void OnEnable()
    {
        // userData is reloaded on every enable. DataInit and the round methods all dereference it,
        // so they must run after this.
        userData = DCFileManager.readFileBodyT<UserData>("userData");

        // Starting estimate from the device clock. On a UTC+9 device, Now-7h converted to UTC lies
        // 16 hours behind Now, so the offset is 16h and Now - 16h is the time at UTC-7.
        // UpdateDiffToPDTTime later replaces this with an NTP-based value.
        timeDiffToPDT = DateTime.Now - System.TimeZoneInfo.ConvertTimeToUtc(DateTime.Now.AddHours(-7));
    }

    public void SaveUserData()
    {
        // This is the save point used by every Game*End method and by
        // CheckGameConfirmAndRestoreCost.
        userData.version = 0;
        DCFileManager.writeCacheFile("userData");
    }

    public void DataInit()
    {
        userData.DataInit();
        gameData.currentTargetObj = new GameObject[2];
        // Starts an NTP request. Its callback refreshes the offset and then runs the UTC-7 day
        // check.
        UpdateDiffToPDTTime();
        ItemStatic.MakeList();
        SeasonStatic.MakeList();

        // If the save still holds a room name, RemoveBattlePart is asked to remove that room's
        // battle entry during init.
        if (!String.IsNullOrEmpty(userData.roomName))
        {
            FirebaseDBManager.Instance.RemoveBattlePart(userData.roomName);
        }
    }

    public void UpdateDiffToPDTTime()
    {
        NTPTime.Instance.GetWWWTime(UpdateDiffToPDTTimeExecute);
    }

    private void UpdateDiffToPDTTimeExecute(bool isSuccess, DateTime nowSave)
    {
        if (isSuccess)
        {
            // Uses the same UTC-7 formula as OnEnable, but based on the returned nowSave. On
            // failure the previous offset is kept, and the day check still runs.
            var utcTime = System.TimeZoneInfo.ConvertTimeToUtc(nowSave.AddHours(-7));
            timeDiffToPDT = DateTime.Now - utcTime;
        }

        CheckPDTDayPass();
    }

    public bool CheckDayPass()
    {
        // When the check passes, the stored date is advanced before true is returned, so an
        // immediate second call sees the updated date.
        if (userData.CheckLastAttendanceDate())
        {
            userData.UpdateLastAttendanceDate();

            return true;
        }
        else
        {
            return false;
        }


    }

    public void CheckPDTDayPass()
    {
        // When NTP is not ready yet, the check is deferred to a coroutine that waits for it, up to
        // a timeout.
        if (!NTPTime.Instance.isReady)
        {
            StartCoroutine(CoCheckLastAttendanceDatePDT());
        }
        else
        {
            CheckAndUpdatePDTDatePass();
        }
    }

    private void CheckAndUpdatePDTDatePass()
    {
        // The stored date is an OLE Automation double. An unset value of 0 converts to the OLE
        // base date, so any current day counts as a new day.
        DateTime lastDatePDT = DateTime.FromOADate(userData.lastAttendanceDatePDT);
        DateTime nowPDT = DateTime.Now - Instance.timeDiffToPDT;
        // Truncated to midnight so that only calendar days at UTC-7 are compared.
        DateTime nowPDTDate = new DateTime(nowPDT.Year, nowPDT.Month, nowPDT.Day);

        TimeSpan timeSpan = nowPDTDate - lastDatePDT;

        // A stored date later than today (negative span) also triggers a reset. Example: last date
        // the 10th and today the 11th gives Days = 1, a new day; the same day gives 0 and nothing
        // happens.
        if (timeSpan.Days >= 1 || timeSpan.Days < 0)
        {
            ResetOnPDTNewDate();

            // Stores today's UTC-7 midnight, so later checks on the same day see Days = 0.
            userData.lastAttendanceDatePDT = nowPDTDate.ToOADate();
        }
    }

    private IEnumerator CoCheckLastAttendanceDatePDT()
    {
        // With no stored date, the reset runs at once without waiting. The date stays unset, so
        // the next check also sees 0.
        if (userData.lastAttendanceDatePDT == 0) // 첫접속 NTP 미갱신
        {
            ResetOnPDTNewDate();
            yield break;
        }

        float time = 0f;
        float timeOut = 5f;
        // The timeout counts Time.deltaTime. While timeScale is 0 nothing accrues and the loop
        // waits for NTP. After 5 scaled seconds, or once NTP is ready, the check runs with
        // whatever offset is current.
        while (!NTPTime.Instance.isReady)
        {
            time += Time.deltaTime;
            if (time > timeOut)
            {
                break;
            }

            yield return null;
        }

        CheckAndUpdatePDTDatePass();
    }

    private void ResetOnPDTNewDate()
    {
    }


    // 스테이지 셋팅
    public void SelectGameMode(int gameModeNum)
    {
        // Enum.ToObject converts the number to DCGameMode as is. The mode is also remembered in
        // the save, and play switches to a single game.
        gameData.selectedGameMode = (DCGameMode)Enum.ToObject(typeof(DCGameMode), gameModeNum);
        userData.recentGameMode = gameData.selectedGameMode;
        gameData.gameType = GameData.GameType.singleGame;
    }

    public DCCost GetCurrentMatchReward()
    {
        // Only vs games pay a match reward. Every other game type yields a free cost of 0.
        if (gameData.gameType != GameData.GameType.vsGame)
        {
            return new DCCost(DCCostType.free, 0);
        }

        if (gameData.isRandomBattleMode)
        {
            return AppData.Instance.randomBattleMatchReward;
        }

        // A matched (non-random) vs win pays twice the cost that CheckGameConfirmAndRestoreCost
        // refunds for the same MatchRewardIndex. For example, a cost of 100 coins pays out 200
        // coins.
        return new DCCost(AppData.Instance.matchRewardCost[gameData.MatchRewardIndex].type, AppData.Instance.matchRewardCost[gameData.MatchRewardIndex].amount * 2);
    }

    public int GetStageType()
    {
        // Only the last digit of the stage number matters. Example: stage 18 has digit 8 and
        // returns 1; stage 29 has digit 9 and returns 2; stage 24 returns 0.
        int stageDigit = userData.GetRecentStageNum() % 10;

        if (stageDigit == 3 || stageDigit == 8)
            return 1; //bonus
        if (stageDigit == 9)
            return 2; //final
        return 0; //qualify
    }

    private DCGameMode GetRandomMode()
    {
        // Range(0, 100) yields 0 to 99. Values 0–32 give AirGun (33%), 33–65 give ShotGun (33%),
        // and 66–99 give AirPistol (34%).
        int randomIndex = UnityEngine.Random.Range(0, 100);

        if (randomIndex < 33)
        {
            return DCGameMode.AirGun;
        }
        else if (randomIndex < 66)
        {
            return DCGameMode.ShotGun;
        }
        else
        {
            return DCGameMode.AirPistol;
        }
    }

    public void MakeRandomBattleData()
    {
        gameData.gameType = GameData.GameType.vsGame;
        gameData.selectedGameMode = GetRandomMode();
        var seasonList = userData.GetSeasonData(gameData.selectedGameMode);
        // Defaults to the last season. The first unplayable season at index i lowers the maximum
        // to i-1, floored at 0, so season 0 can be picked even when it is not playable.
        int playableMaxSeason = seasonList.Count - 1;

        for (int i = 0; i < seasonList.Count; i++)
        {
            if (!seasonList[i].isPlayable)
            {
                playableMaxSeason = Mathf.Max(0, i - 1);
                break;
            }
        }

        // The int overload excludes the upper bound, so this gives 0 to playableMaxSeason, the
        // highest playable season (the last one when every season is playable).
        gameData.selectedSeason = UnityEngine.Random.Range(0, playableMaxSeason + 1);
        userData.recentGameMode = gameData.selectedGameMode;
        gameData.vsPlayerData = new CharacterData(true, true);
    }

    // 게임시작
    public void GameQualifyStart()
    {
        // Stage starts reset per-round scoring and boosts, set Ready, and increment tryNum.
        // GameBonusEnd uses tryNum to choose the bonus reward rate.
        gameData.lastPlayerScore = 0;
        gameData.ResetBoostLevel();
        gameData.SetupScoreList();
        gameData.currentShotCount = 0;

        gameData.lastGameBreakRecord = false;

        gameData.gameState = GameData.GameState.Ready;

        gameData.currentStageData.tryNum++;
    }

    public void GameBonusStart()
    {
        gameData.lastPlayerScore = 0;
        gameData.ResetBoostLevel();
        gameData.SetupScoreList();
        gameData.currentShotCount = 0;

        gameData.lastGameBreakRecord = false;
        // Bonus and final rounds restart with the default hearts. BonusShotCondition ends a bonus
        // round when the hearts reach 0.
        gameData.bonusGameHeart = DCConst.bonusGameDefaultHeart;

        gameData.gameState = GameData.GameState.Ready;

        gameData.currentStageData.tryNum++;
    }

    public void GameFinalStart()
    {
        gameData.lastPlayerScore = 0;
        gameData.ResetBoostLevel();
        gameData.SetupScoreList();
        gameData.currentShotCount = 0;

        gameData.lastGameBreakRecord = false;
        // Cleared here so that GameFinalEnd only reacts to a gold medal won in this round.
        gameData.newGoldAcquire = false;
        gameData.bonusGameHeart = DCConst.bonusGameDefaultHeart;


        gameData.gameState = GameData.GameState.Ready;

        gameData.currentStageData.tryNum++;

    }

    public void GameVSStart()
    {
        // Unlike the stage starts, this leaves boost levels and tryNum alone. It clears the
        // confirmation flag that CheckGameConfirmAndRestoreCost checks before refunding.
        Instance.gameData.isVSPlay = false;
        gameData.lastPlayerScore = 0;
        gameData.gamePlayIsConfirmed = false;

        gameData.SetupScoreList();

        gameData.currentShotCount = 0;

        gameData.lastGameBreakRecord = false;
        // Every vs match starts in regular mode. VSRankCondition switches to shoot-off on a tie.
        gameData.IsShootOffMode = false;
        gameData.newGoldAcquire = false;
        gameData.gameState = GameData.GameState.Ready;
    }

    public void ResetNoHitCount()
    {
        gameData.noHitCount = 0;
    }

    public void ClayIsTimeOut()
    {
        // At most two timeouts are scored. Once noHitCount reaches 2, further timeouts return
        // early until ResetNoHitCount runs.
        if (gameData.noHitCount >= 2)
        {
            return;
        }

        gameData.noHitCount++;
        // A timed-out clay records 0 on the player's board. Against a non-bot vs opponent, the 0
        // is also pushed to the online battle score.
        gameData.scoreboardList[0].SetScore(0);
        if (Instance.gameData.gameType == GameData.GameType.vsGame && !Instance.gameData.vsPlayerData.isBot)
        {
            FirebaseDBManager.Instance.UpdateBattleScore(0);
        }
    }

    public void ShotResult()
    {
        // The count goes up before listeners and mission checks run, so both see the shot just
        // fired. CheckMissionClear therefore uses currentShotCount - 1 as that shot's index.
        gameData.currentShotCount++;
        gameData.OnScoreDataChange.doAction();
        CheckMissionClear();
    }

    public void FinalShotResult()
    {
        // Final and vs results notify listeners with index 0 and do not advance currentShotCount.
        gameData.OnScoreDataFinalChange.doAction(0);
    }

    public void VSShotResult()
    {
        gameData.OnScoreDataFinalChange.doAction(0);
    }

    public void BonusShotResult()
    {
        gameData.currentShotCount++;
        gameData.OnScoreDataChange.doAction();
    }

    private void CheckMissionClear()
    {
        // Checks every mission not yet flagged, so a single shot can clear several missions.
        StageData currentStageData = gameData.currentStageData;

        for (int i = 0; i < currentStageData.missionList.Count; i++)
        {
            if (currentStageData.missionClearFlag[i] == true)
            {
                continue;
            }


            bool isClear = false;
            MissionData mData = currentStageData.missionList[i];

            switch (currentStageData.missionList[i].missionType)
            {
                case MissionData.MissionType.Bullseye:
                    {
                        if (gameData.GetPerpectShotCount() >= mData.missionValue)
                        {
                            isClear = true;
                        }
                    }
                    break;

                case MissionData.MissionType.SpecScore:
                    {
                        // missionValue is the score passed to GetSpedScoreCount, and missionValue2
                        // is the number of such shots needed.
                        if (gameData.GetSpedScoreCount(mData.missionValue) >= mData.missionValue2)
                        {
                            isClear = true;
                            ScoreboardAirgun scoreboard = FindObjectOfType<ScoreboardAirgun>();
                            if (scoreboard != null)
                            {
                                // Marks the shot just counted, since ShotResult already
                                // incremented currentShotCount.
                                scoreboard.SetMarkMissionSpec(gameData.currentShotCount - 1);
                            }
                        }
                    }
                    break;

                case MissionData.MissionType.TargetScore:
                    {
                        // Checked only once the full round has been fired: 6 shots for AirGun and
                        // AirPistol, 12 for ShotGun. The total must then equal the target exactly;
                        // a higher total does not clear it.
                        if (gameData.selectedGameMode == DCGameMode.AirGun &&
                            gameData.currentShotCount >= 6 ||
                            gameData.selectedGameMode == DCGameMode.AirPistol &&
                            gameData.currentShotCount >= 6 ||
                            gameData.selectedGameMode == DCGameMode.ShotGun &&
                            gameData.currentShotCount >= 12)
                        {
                            if (gameData.GetTotalScore() == mData.missionValue)
                            {
                                isClear = true;
                            }
                        }
                    }
                    break;

                case MissionData.MissionType.ContinueShot:
                    {
                        if (gameData.GetContinuedSpecScoreCount(1) >= mData.missionValue)
                        {
                            isClear = true;
                        }
                    }
                    break;

                case MissionData.MissionType.PerfectDouble:
                    {
                        if (gameData.GetPerfectDoubleCount() >= mData.missionValue)
                        {
                            isClear = true;
                        }
                    }
                    break;

                case MissionData.MissionType.PerfectHit:
                    {
                        if (gameData.GetPerpectShotCount() >= mData.missionValue)
                        {
                            isClear = true;
                        }
                    }
                    break;
            }

            if (isClear)
            {
                if (ToasterMessage.Instance != null)
                {
                    ToasterMessage.Instance.SetImageMessage(SpriteProvider.Instance.GetSprite("star-big"), String.Format("{0} <color=red>({1})</color>", Localization.Get("missionClear"), i + 1), "clap");
                }
                // The flag is set before OnMissionDataChange fires, so listeners already see the
                // mission as cleared.
                currentStageData.missionClearFlag[i] = true;
                OnMissionDataChange.doAction();

                // Each mission cleared here reruns the final-stage unlock check straight away.
                TryUnlockFinalStageInPhase();
            }
        }
    }


    public void Clickcoin()
    {
        // Pays one season clear reward, the same amount GameQualifyEnd pays on a passed qualify.
        userData.Coin += gameData.currentSeasonStatic.clearReward.amount;
        Debug.Log("Coin>>>>>>>>>>>>>>>" + userData.Coin);
    }
    // 게임 종료
    public void GameQualifyEnd()
    {
        // isGameEnd stays true until SetIsGameEnd resets it.
        isGameEnd = true;
        gameData.gameState = GameData.GameState.Result;
        var currentTargetScore = gameData.currentSeasonStatic.GetTargetScore(userData.GetRecentStageNum());
        var totalScore = gameData.GetTotalScore();
        int stageDigit = userData.GetRecentStageNum() % 10;

        // The leaderboard is only updated when this total beats the stored best.
        if (totalScore > gameData.currentStageData.maxScore)
        {
            gameData.currentStageData.maxScore = totalScore;
            gameData.lastGameBreakRecord = true;

            ReportLeaderboardScore(); //랭킹 점수 갱신
        }

        // Passing means total >= target. Only then are coins paid and, for stage digits below 8,
        // the next stage opened. Example: passing stage 12 opens stage 13; stages 18 and 19 open
        // nothing here.
        if (totalScore >= currentTargetScore)
        {
            userData.Coin += gameData.currentSeasonStatic.clearReward.amount; // 재화 지급
            Debug.Log("Coin>>>>>>>>>>>>>>>" + userData.Coin);
            if (stageDigit < 8)
            {
                // stageList is indexed by stage number. When the next index does not exist, a new
                // playable entry is appended at index Count, which equals stage+1 only if Count
                // was exactly stage+1.
                if (gameData.currentSeasonData.stageList.Count <= userData.GetRecentStageNum() + 1)
                {
                    gameData.currentSeasonData.stageList.Add(new StageData(userData.recentGameMode, userData.GetRecentStageNum() + 1, true));
                }
                else
                {
                    gameData.currentSeasonData.stageList[userData.GetRecentStageNum() + 1].isPlayable = true;
                }
            }
        }

        ResetBoost();

        switch (gameData.selectedGameMode)
        {
            case DCGameMode.AirGun:
                GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_QUALIFY_AIRGUN_ID", null);
                break;
            case DCGameMode.ShotGun:
                GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_QUALIFY_SHOTGUN_ID", null);
                break;
            case DCGameMode.AirPistol:
                GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_QUALIFY_AIRPISTOL_ID", null);
                break;
        }

        // Runs even after a failed attempt, because the higher max score stored above can satisfy
        // the unlock condition.
        TryUnlockFinalStageInPhase();

        SaveUserData();
    }


    void ReportLeaderboardScore()
    {
        var seasonList = userData.GetSeasonData(gameData.selectedGameMode);
        // The reported value is the sum over all seasons of this mode. Air modes multiply by 10
        // before truncating to long, so 523.4 becomes 5234. ShotGun truncates directly, so 523.4
        // becomes 523.
        float totalScore = SeasonData.GetTotalScore(seasonList);

        switch (gameData.selectedGameMode)
        {
            case DCGameMode.AirGun:
                GameServiceManager.Instance.ReportScore((long)(totalScore * 10), "LEADERBOARD_QUALIFY_AIRGUN_ID", null);
                break;
            case DCGameMode.ShotGun:
                GameServiceManager.Instance.ReportScore((long)totalScore, "LEADERBOARD_QUALIFY_SHOTGUN_ID", null);
                break;
            case DCGameMode.AirPistol:
                GameServiceManager.Instance.ReportScore((long)(totalScore * 10), "LEADERBOARD_QUALIFY_AIRPISTOL_ID", null);
                break;
        }
    }

    public void GameBonusEnd()
    {
        isGameEnd = true;
        gameData.gameState = GameData.GameState.Result;
        int stageDigit = userData.GetRecentStageNum() % 10;

        // Bonus reads the player's scoreboard total directly instead of gameData.GetTotalScore.
        var totalScore = gameData.scoreboardList[0].GetTotalScore();
        if (totalScore > gameData.currentStageData.maxScore)
        {
            gameData.currentStageData.maxScore = totalScore;
            gameData.lastGameBreakRecord = true;
        }


        // With a digit below 8, a bonus stage opens the next stage regardless of score. A digit-8
        // bonus stage opens nothing here.
        if (stageDigit < 8)
        {
            if (gameData.currentSeasonData.stageList.Count <= userData.GetRecentStageNum() + 1)
            {
                gameData.currentSeasonData.stageList.Add(new StageData(userData.recentGameMode, userData.GetRecentStageNum() + 1, true));
            }
            else
            {
                gameData.currentSeasonData.stageList[userData.GetRecentStageNum() + 1].isPlayable = true;
            }
        }

        // The reward is a per-try rate from AppData times the score, truncated to int. Example:
        // rate 1.5 with a total of 7 gives 10 coins.
        userData.Coin += (int)(AppData.Instance.GetRewardForBonusStage(gameData.currentStageData.tryNum) * totalScore);
        ResetBoost();

        TryUnlockFinalStageInPhase();
        SaveUserData();
    }

    public void GameFinalEnd()
    {
        isGameEnd = true;
        gameData.gameState = GameData.GameState.Result;

        if (gameData.GetTotalScore() > gameData.currentStageData.maxScore)
        {
            gameData.currentStageData.maxScore = gameData.GetTotalScore();
            gameData.lastGameBreakRecord = true;

            ReportLeaderboardScore(); //랭킹 점수 갱신
        }

        // Turns a 1-based finishing place into a medal value. Place 1 gives 3, place 2 gives 2,
        // place 3 gives 1, place 4 gives 0, and place 5 or worse clamps to -1. A place of 0 or
        // less clamps to 3.
        int myRank = gameData.GetPlayerFinalRank();
        myRank = Mathf.Clamp(4 - myRank, -1, 3);

        // finalRank keeps the best medal value reached. newGoldAcquire is set only when this stage
        // reaches 3 for the first time.
        if (gameData.currentStageData.finalRank < myRank)
        {
            gameData.currentStageData.finalRank = myRank;
            if (myRank == 3)
            {
                gameData.newGoldAcquire = true;
            }
        }
        
        // Only a medal value of 1 to 3 unlocks progress and pays rewards. Otherwise only the
        // record and boost reset apply.
        if (myRank > 0)
        {
            // Below stage 99 the next stage opens. At stage 99 the next season opens instead,
            // provided SeasonStatic lists one.
            if (userData.GetRecentStageNum() < 99)
            {
                if (gameData.currentSeasonData.stageList.Count <= userData.GetRecentStageNum() + 1)
                {
                    gameData.currentSeasonData.stageList.Add(new StageData(userData.recentGameMode, userData.GetRecentStageNum() + 1, true));
                }
                else
                {
                    gameData.currentSeasonData.stageList[userData.GetRecentStageNum() + 1].isPlayable = true;
                }
            }
            else if (userData.GetRecentSeasonNum() < SeasonStatic.list.Count - 1)
            {
                // Appends a season when the current one is the last in the save. Otherwise it
                // flags the existing next season as playable.
                if (userData.GetRecentSeasonNum() >= userData.GetSeasonData().Count - 1)
                {
                    userData.GetSeasonData().Add(new SeasonData(gameData.selectedGameMode, userData.GetRecentSeasonNum() + 1, true));
                }
                else
                {
                    userData.GetSeasonData()[userData.GetRecentSeasonNum() + 1].isPlayable = true;
                }
            }

            if (gameData.newGoldAcquire)
            {
                // A first gold pays firstGoldReward in place of the rank reward. finalRankReward
                // and medalScore are indexed by myRank-1: 0 for value 1, 1 for value 2, 2 for
                // value 3.
                userData.AddCost(gameData.currentSeasonStatic.firstGoldReward);
            }
            else
            {
                userData.AddCost(gameData.currentSeasonStatic.finalRankReward[myRank - 1]);
            }

            userData.SetMedalScore(userData.recentGameMode, userData.GetMedalScore(userData.recentGameMode) + AppData.Instance.medalScore[myRank - 1]);

            switch (gameData.selectedGameMode)
            {
                case DCGameMode.AirGun:
                    GameServiceManager.Instance.ReportScore(userData.GetMedalScore(gameData.selectedGameMode), "LEADERBOARD_MEDAL_AIRGUN_ID", null);
                    break;
                case DCGameMode.ShotGun:
                    GameServiceManager.Instance.ReportScore(userData.GetMedalScore(gameData.selectedGameMode), "LEADERBOARD_MEDAL_SHOTGUN_ID", null);
                    break;
                case DCGameMode.AirPistol:
                    GameServiceManager.Instance.ReportScore(userData.GetMedalScore(gameData.selectedGameMode), "LEADERBOARD_MEDAL_AIRPISTOL_ID", null);
                    break;
            }

            
            switch (gameData.selectedGameMode)
            {
                case DCGameMode.AirGun:
                    if (gameData.newGoldAcquire)
                    {
                        GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_FIRST_GOLD_AIRGUN_ID", null);
                    }

                    // In season 0, ten or more medals of value 3 unlock the season achievement.
                    if (gameData.currentSeasonData.seasonNum == 0 && gameData.currentSeasonData.GetMedalCount(3) >= 10)
                    {
                        GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_SEASON_GOLD_AIRGUN_ID", null);
                    }

                    // The total achievement is checked only once the mode has ten seasons, and
                    // needs 100 value-3 medals summed across all of them.
                    if (userData.airgunSeason.Count >= 10)
                    {
                        int totalFirstCount = 0;
                        for (int i = 0; i < userData.airgunSeason.Count; i++)
                        {
                            totalFirstCount += userData.airgunSeason[i].GetMedalCount(3);
                        }

                        if (totalFirstCount >= 100)
                        {
                            GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_TOTAL_GOLD_AIRGUN_ID", null);
                        }
                    }
                    break;
                case DCGameMode.ShotGun:
                    if (gameData.newGoldAcquire)
                    {
                        GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_FIRST_GOLD_SHOTGUN_ID", null);
                    }

                    if (gameData.currentSeasonData.seasonNum == 0 && gameData.currentSeasonData.GetMedalCount(3) >= 10)
                    {
                        GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_SEASON_GOLD_SHOTGUN_ID", null);
                    }

                    if (userData.shotgunSeason.Count >= 10)
                    {
                        int totalFirstCount = 0;
                        for (int i = 0; i < userData.shotgunSeason.Count; i++)
                        {
                            totalFirstCount += userData.shotgunSeason[i].GetMedalCount(3);
                        }

                        if (totalFirstCount >= 100)
                        {
                            GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_TOTAL_GOLD_SHOTGUN_ID", null);
                        }
                    }
                    break;
                case DCGameMode.AirPistol:
                    if (gameData.newGoldAcquire)
                    {
                        GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_FIRST_GOLD_AIRPISTOL_ID", null);
                    }

                    if (gameData.currentSeasonData.seasonNum == 0 && gameData.currentSeasonData.GetMedalCount(3) >= 10)
                    {
                        GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_SEASON_GOLD_AIRPISTOL_ID", null);
                    }

                    if (userData.airpistolSeason.Count >= 10)
                    {
                        int totalFirstCount = 0;
                        for (int i = 0; i < userData.airpistolSeason.Count; i++)
                        {
                            totalFirstCount += userData.airpistolSeason[i].GetMedalCount(3);
                        }

                        if (totalFirstCount >= 100)
                        {
                            GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_TOTAL_GOLD_AIRPISTOL_ID", null);
                        }
                    }

                    break;
            }
            
        }

        ResetBoost();
        SaveUserData();
    }

    public void GameVSEnd()
    {
        gameData.isVSReady = false;
        gameData.gameState = GameData.GameState.Result;

        // Only a strictly higher score wins. A tie pays nothing here.
        if (gameData.scoreboardList[0].GetTotalScore() > gameData.scoreboardList[1].GetTotalScore())
        {
            var matchReward = GetCurrentMatchReward();

            userData.AddCost(matchReward);
            // Random battles pay their reward but skip the cumulative vs leaderboard. Only coin
            // rewards are added to the per-mode running total.
            if (!gameData.isRandomBattleMode)
            {
                switch (gameData.selectedGameMode)
                {
                    case DCGameMode.AirGun:
                        if (matchReward.type == DCCostType.coin)
                        {
                            userData.airgunVSTotalReward += matchReward.amount;
                        }

                        GameServiceManager.Instance.ReportScore((int)userData.airgunVSTotalReward, "LEADERBOARD_VS_AIRGUN_ID", null);
                        break;
                    case DCGameMode.ShotGun:
                        if (matchReward.type == DCCostType.coin)
                        {
                            userData.shotgunVSTotalReward += matchReward.amount;
                        }

                        GameServiceManager.Instance.ReportScore((int)userData.shotgunVSTotalReward, "LEADERBOARD_VS_SHOTGUN_ID", null);
                        break;
                    case DCGameMode.AirPistol:
                        if (matchReward.type == DCCostType.coin)
                        {
                            userData.airpistolVSTotalReward += matchReward.amount;
                        }

                        GameServiceManager.Instance.ReportScore((int)userData.airpistolVSTotalReward, "LEADERBOARD_VS_AIRPISTOL_ID", null);
                        break;
                }
            }
        }

        ResetBoost();


        if (gameData.isRandomBattleMode)
        {
            GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_RANDOM_BATTLE_ID", null);
        }
        else
        {
            GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_MATCH_BATTLE_ID", null);
        }

        SaveUserData();
    }

    public void GameIntermission()
    {
        gameData.ResetShotCount();
        // Listeners get indices 0 to 5 here and 0 to 1 in the vs version. Both versions then
        // advance currentShotCount by one.
        for (int i = 0; i < 6; i++)
        {
            gameData.OnScoreDataFinalChange.doAction(i);
        }
        gameData.currentShotCount++;
    }

    public void GameVSIntermission()
    {
        gameData.ResetShotCount();
        for (int i = 0; i < 2; i++)
        {
            gameData.OnScoreDataFinalChange.doAction(i);
        }
        gameData.currentShotCount++;
    }


    public void SetNextStage()
    {
        Debug.Log(userData.recentGameMode + " : " + userData.GetRecentStageNum());
        userData.SetRecentStageNum(userData.recentGameMode, userData.GetRecentStageNum() + 1);
        // stageList must already hold an entry for the new stage number; otherwise the indexer
        // throws.
        gameData.currentStageData = gameData.currentSeasonData.stageList[userData.GetRecentStageNum()];
    }

    public void ResetBoost()
    {
        //업그레이드 배율 초기화
        gameData.ResetBoostLevel();
    }

    public void TryUnlockFinalStageInPhase()
    {
        var stageList = gameData.currentSeasonData.stageList;
        // Stages are grouped in tens. For recent stage 23, the phase is 2 and the final stage
        // index is 2*10+9 = 29.
        int phaseStar = StageData.GetTotalStarInMatch(stageList, (userData.GetRecentStageNum()) / 10);
        int nextFinalStage = (userData.GetRecentStageNum()) / 10 * 10 + 10 - 1;
        int currentPhase = (userData.GetRecentStageNum()) / 10;
        // Also requires the stage just before the final (index 28 in that example) to have reached
        // its target. The && keeps the indexer from running when the list is shorter than that.
        bool isValidMaxScore = stageList.Count >= nextFinalStage && stageList[nextFinalStage - 1].maxScore >= gameData.currentSeasonStatic.GetTargetScore(nextFinalStage - 1);

        // finalStarLimit is indexed by phase, so it needs an entry for every phase the player
        // reaches.
        if (phaseStar >= gameData.currentSeasonStatic.finalStarLimit[currentPhase] && isValidMaxScore)
        {
            // Uses the same append-or-flag pattern as the stage unlocks in the End methods.
            if (stageList.Count <= nextFinalStage)
            {
                stageList.Add(new StageData(userData.recentGameMode, nextFinalStage, true));
            }
            else
            {
                stageList[nextFinalStage].isPlayable = true;
            }
        }
    }

    public int WinLoseCondition()
    {
        // Returns 1 for a qualify whose total reaches the target, or a bonus with any positive
        // total. Every other case returns 0, including all final stages.
        switch (Instance.GetStageType())
        {
            case 0:
                {
                    if (gameData.GetTotalScore() >= gameData.currentSeasonStatic.GetTargetScore(userData.GetRecentStageNum()))
                    {
                        return 1;
                    }

                    break;
                }

            case 1:
                {
                    if (gameData.GetTotalScore() > 0)
                    {
                        return 1;
                    }
                }
                break;
        }

        return 0;
    }

    public int QualifyShotCondition()
    {
        // Returns 1 once the mode's full shot count has been fired: 6 for AirGun, 12 for ShotGun,
        // 6 for AirPistol. Any other mode always returns 0.
        switch (userData.recentGameMode)
        {
            case DCGameMode.AirGun:
                if (gameData.currentShotCount < 6) return 0;
                break;

            case DCGameMode.ShotGun:
                if (gameData.currentShotCount < 12) return 0;
                break;

            case DCGameMode.AirPistol:
                if (gameData.currentShotCount < 6) return 0;
                break;

            default:
                return 0;
        }


        return 1;
    }

    public int BonusShotCondition()
    {
        // The bonus ends exactly when the hearts reach 0, not below.
        if (gameData.bonusGameHeart == 0)
        {
            return 1;
        }

        return 0;
    }

    public int FinalShotCondition()
    {
        // A final round ends at each group boundary: every 4th shot in ShotGun, every 2nd
        // otherwise. A shotCount of 0 also counts as a boundary.
        int shotInterval = gameData.selectedGameMode == DCGameMode.ShotGun ? 4 : 2;
        if (gameData.scoreboardList[0].shotCount % shotInterval == 0)
        {
            return 1;
        }

        return 0;
    }

    public int VSShotCondition()
    {
        // Six shots per regular vs round, two per shoot-off round.
        int shotInterval = !gameData.IsShootOffMode ? 6 : 2;
        if (gameData.scoreboardList[0].shotCount % shotInterval == 0)
        {
            return 1;
        }

        return 0;
    }

    public int FinalRankCondition()
    {
        // Players with shotCount -1 are already out. They are skipped in both the count and the
        // search below.
        int playerCount = 0;
        for (int i = 0; i < gameData.scoreboardList.Count; i++)
        {
            if (gameData.scoreboardList[i].shotCount >= 0)
                playerCount++;
        }

        int lowPlayerIndex = 0;
        float lowTotalScore = gameData.scoreboardList[0].GetTotalScore();
        for (int i = 1; i < gameData.scoreboardList.Count; i++)
        {
            if (gameData.scoreboardList[i].shotCount >= 0)
            {
                var compareScore = gameData.scoreboardList[i].GetTotalScore();

                // The lowest total is eliminated. On equal totals, the one with the later
                // lastShotTime goes out; for example, of two players on 95, the one who shot last.
                if (compareScore < lowTotalScore || (compareScore == lowTotalScore && gameData.scoreboardList[i].lastShotTime > gameData.scoreboardList[lowPlayerIndex].lastShotTime))
                {
                    lowPlayerIndex = i;
                    lowTotalScore = compareScore;
                }
            }

        }

        // Elimination is marked with shotCount -1, which IsAllPlayerShotEnd and the loops above
        // skip.
        gameData.scoreboardList[lowPlayerIndex].shotCount = -1;

        // Return values by example. Player (index 0) out among 3 gives 1; player out among 5 gives
        // 2. An opponent out of 2 gives 1; an opponent out of 4 gives 0.
        if (lowPlayerIndex == 0)
        {
            return (playerCount <= 3) ? 1 : 2;
        }
        else
        {
            return (playerCount <= 2) ? 1 : 0;
        }

    }

    public int VSRankCondition()
    {
        float playerScore = gameData.scoreboardList[0].GetTotalScore();
        float benchScore = gameData.scoreboardList[1].GetTotalScore();
        // Any tie returns 0, and the first tie also stacks both totals and starts shoot-off mode.
        // Otherwise 1 means the player is ahead and 2 means the opponent is.
        if (playerScore == benchScore)
        {
            if (!gameData.IsShootOffMode)
            {
                gameData.scoreboardList[0].StackCurrentScore();
                gameData.scoreboardList[1].StackCurrentScore();
                gameData.IsShootOffMode = true;
            }
            return 0;
        }

        return playerScore > benchScore ? 1 : 2;
    }

    public bool IsAllPlayerShotEnd()
    {
        // Shot targets per player: in vs, 6 (2 in shoot-off); in single play, 2 for AirGun and
        // AirPistol and 4 for other modes.
        int maxShotCount = 4;

        if (gameData.gameType == GameData.GameType.vsGame)
        {
            if (gameData.IsShootOffMode)
            {
                maxShotCount = 2;
            }
            else
            {
                maxShotCount = 6;
            }
        }
        else
        {
            if (gameData.selectedGameMode == DCGameMode.AirGun || gameData.selectedGameMode == DCGameMode.AirPistol)
            {
                maxShotCount = 2;
            }
        }

        for (int i = 0; i < gameData.scoreboardList.Count; i++)
        {
            // Returns true only when every player not eliminated has reached the target.
            // Eliminated players (-1) never block it.
            if (gameData.scoreboardList[i].shotCount >= 0 && gameData.scoreboardList[i].shotCount < maxShotCount)
            {
                return false;
            }
        }

        return true;
    }

    public int GetGameModeNum()
    {
        // Uses a fixed 0/1/2 numbering independent of the enum's values. Unknown modes map to 0.
        switch (gameData.selectedGameMode)
        {
            case DCGameMode.AirGun:
                return 0;

            case DCGameMode.ShotGun:
                return 1;

            case DCGameMode.AirPistol:
                return 2;

            default:
                return 0;
        }
    }

    public void SetIsGameEnd(bool val)
    {
        isGameEnd = val;
    }

    public bool IsRandomBattle()
    {
        return gameData.isRandomBattleMode;
    }

    public void RandomBattleEnd()
    {
        gameData.isRandomBattleMode = false;
    }

    public void CheckGameConfirmAndRestoreCost()
    {
        // Nothing is refunded once the game is confirmed. Otherwise boost purchases, plus the
        // entry cost for a matched vs game, are returned and then saved.
        if (gameData.gamePlayIsConfirmed)
        {
            return;
        }

        bool isCoinRestore = ResotoreBoostCost();

        // 매치 비용 반환
        if (gameData.gameType == GameData.GameType.vsGame && !gameData.isRandomBattleMode)
        {
            isCoinRestore = true;
            userData.AddCost((AppData.Instance.matchRewardCost[gameData.MatchRewardIndex]));
        }

        if (isCoinRestore)
        {
            SaveUserData();
        }
    }

    public bool ResotoreBoostCost()
    {
        bool isChanged = false;
        // Each boost refunds one cost per level owned. Level 2 returns boostCost[0] and
        // boostCost[1]; level 1 returns only boostCost[0].
        for (int i = 1; i <= 2; i++)
        {
            if (gameData.GetBoostLevel("zoom") >= i)
            {
                isChanged = true;
                userData.AddCost(BoostStatic.dict["zoom"].boostCost[i - 1]);
            }
        }

        for (int i = 1; i <= 2; i++)
        {
            if (gameData.GetBoostLevel("slow") >= i)
            {
                isChanged = true;
                userData.AddCost(BoostStatic.dict["slow"].boostCost[i - 1]);
            }
        }

        return isChanged;
    }
}


/// <summary>
/// Event wrappers that check for null before raising. Because they are structs, a copy holds its
/// own delegate, so subscribers must add handlers through the field itself, not through a local
/// copy.
/// </summary>
public struct DCAction
{
    public event Action OnAction;

    public void doAction()
    {
        if (OnAction != null)
            OnAction();
    }
}
public struct DCAction<T>
{
    public event Action<T> OnAction;
    public void doAction(T arg)
    {
        if (OnAction != null)
            OnAction(arg);
    }
}
public struct DCAction<T, U>
{
    public event Action<T, U> OnAction;
    public void doAction(T arg, U arg2)
    {
        if (OnAction != null)
            OnAction(arg, arg2);
    }
}
public struct DCAction<T, U, V>
{
    public event Action<T, U, V> OnAction;
    public void doAction(T arg, U arg2, V arg3)
    {
        if (OnAction != null)
            OnAction(arg, arg2, arg3);
    }
}
