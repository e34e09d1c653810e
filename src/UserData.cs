/*
 * Holds a player's saved progress: currencies, license level, medal scores, season and stage
 * progress per game mode, owned and equipped item keys, timestamps and flags. The currency and
 * score properties clamp each value and then raise a change callback, so listeners hear of every
 * write. Those callbacks are excluded from serialization and must be attached again after loading.
 * Per-mode getters and setters map DCGameMode onto one of three parallel field sets, and the
 * parameterless overloads use recentGameMode. DataInit should run before the item and season
 * helpers, since it creates those lists and seeds default items and one season per mode.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[Serializable]
public class UserData
{
    public int version;

    // for time
    public double totalPlayTime = 0;	// second

    public string roomName;

    #region Bucks

    [SerializeField] ObscuredInt bucks;
    /// <summary>
    /// Callbacks are marked NonSerialized so listener delegates are never written with the save
    /// data; after loading, every On...Change field starts unset until something attaches to it.
    /// </summary>
    [NonSerialized]
    public DCAction<int> OnBucksChange;
    public int Bucks
    {
        get { return bucks; }

        // Negative results are clamped to zero before notifying, so spending more than is held
        // leaves 0 rather than a debt; for example, setting -5 stores 0 and reports 0.
        set
        {
            bucks = Mathf.Max(value, 0);
            OnBucksChange.doAction((int)bucks);
        }
    }
    #endregion

    #region Coin

    [SerializeField] ObscuredInt coin;
    [NonSerialized]
    public DCAction<int> OnCoinChange;
    public int Coin
    {
        get
        {
            Debug.Log("coin1111111>>>>>>" + coin);
            return coin;
        }

        // Clamps at zero like Bucks, then reports the stored value rather than the requested one.
        set
        {
            coin = Mathf.Max(value, 0);
            Debug.Log("value>>>>>>>>" + value);
            OnCoinChange.doAction((int)coin);
            Debug.Log("coin22222222>>>>>>>>" +coin);
        }
    }
    #endregion

    #region License
    [SerializeField] ObscuredInt license;
    [NonSerialized]
    public DCAction<int> OnLicenseChange;
    public int License
    {
        get { return (int)license; }
        // Unlike the other counters, the license floor is 1, so assigning 0 or a negative number
        // stores and reports 1.
        set
        {
            license = Mathf.Max(value, 1);
            OnLicenseChange.doAction((int)license);
        }
    }
    #endregion

    #region VS
    [SerializeField] ObscuredInt maxVsReward;
    [NonSerialized]
    public DCAction<int> OnMaxVsReward;
    public int MaxVsReward
    {
        get { return maxVsReward; }
        set
        {
            maxVsReward = Mathf.Max(value, 0);
            OnMaxVsReward.doAction((int)maxVsReward);
        }
    }
    #endregion

    #region MedalScore

    // medal score
    [NonSerialized]
    public DCAction OnMedalScoreChange;

    [SerializeField] ObscuredInt medalScoreAirGun;
    [NonSerialized]
    public DCAction<int> OnMedalScoreAirGunChange;
    public int MedalScoreAirGun
    {
        get { return (int)medalScoreAirGun; }
        // Each medal setter fires its per-mode callback first and then the shared
        // OnMedalScoreChange, so a listener on the shared event sees all three scores already
        // updated.
        set
        {
            medalScoreAirGun = Mathf.Max(value, 0);

            OnMedalScoreAirGunChange.doAction((int)medalScoreAirGun);
            OnMedalScoreChange.doAction();
        }
    }

    [SerializeField] ObscuredInt medalScoreShotgun;
    [NonSerialized]
    public DCAction<int> OnMedalScoreShotgunChaneg;
    public int MedalScoreShotgun
    {
        get { return (int)medalScoreShotgun; }
        set
        {
            medalScoreShotgun = Mathf.Max(value, 0);

            OnMedalScoreShotgunChaneg.doAction((int)medalScoreShotgun);
            OnMedalScoreChange.doAction();
        }
    }

    [SerializeField] ObscuredInt medalScoreAirPistol;
    [NonSerialized]
    public DCAction<int> OnMedalScoreAirPistolChange;
    public int MedalScoreAirPistol
    {
        get { return (int)medalScoreAirPistol; }
        set
        {
            medalScoreAirPistol = Mathf.Max(value, 0);

            OnMedalScoreAirPistolChange.doAction((int)medalScoreAirPistol);
            OnMedalScoreChange.doAction();
        }
    }

    // equipped item info
    public List<string> equippedItemList;   // keys of ItemStatic

    // purchased item info
    public List<string> purchasedItemList;

    // recent play
    public DCGameMode recentGameMode; 	// 가장 최근 진행한 게임 모드

    #endregion

    #region freeBucks
    /// <summary>
    /// Time values here are raw doubles; setting them goes through the properties below so the
    /// matching callback fires.
    /// </summary>
    private double lastRandomBattleTime;
    [NonSerialized]
    public DCAction<double> OnLastRandomBattleTimeChange;
    public double LastRandomBattleTime
    {
        get { return lastRandomBattleTime; }
        set
        {
            lastRandomBattleTime = value;
            OnLastRandomBattleTimeChange.doAction(lastRandomBattleTime);
        }
    }

    // 프리미엄 달러 획득
    private double lastFreeBucksTime;
    [NonSerialized]
    public DCAction<double> OnLastFreeBucksTimeChange;
    public double LastFreeBucksTime
    {
        get { return lastFreeBucksTime; }
        set
        {
            lastFreeBucksTime = value;
            OnLastFreeBucksTimeChange.doAction(lastFreeBucksTime);
        }
    }
    #endregion

    // season data
    public int recentAirgunSeasonNum;
    public int recentShotgungunSeasonNum;
    public int recentAirpistolSeasonNum;
    public int recentAirgunStageNum;
    public int recentShotgunStageNum;
    public int recentAirpistolStageNum;
    public List<SeasonData> airgunSeason;
    public List<SeasonData> shotgunSeason;
    public List<SeasonData> airpistolSeason;

    /// <summary>
    /// These three totals have no setters or callbacks; GetVSTotalReward reads them by game mode.
    /// </summary>
    public ObscuredInt airgunVSTotalReward;
    public ObscuredInt shotgunVSTotalReward;
    public ObscuredInt airpistolVSTotalReward;

    // for attendance
    [HideInNormalInspector] public double firstPlayTime;
    /// <summary>
    /// lastAttendanceDate holds an OLE Automation date, written by UpdateLastAttendanceDate and
    /// read back by CheckLastAttendanceDate.
    /// </summary>
    [HideInNormalInspector] public double lastAttendanceDate;
    [HideInNormalInspector] public double lastAttendanceDatePDT;

    /// <summary>
    /// Keys are stored after passing through ObscuredString.EncryptDecrypt, so entries must be read
    /// and written only through GetFlag and SetFlag, which apply the same transform.
    /// </summary>
    public Dictionary<string, ObscuredInt> flag;

    #region MedalScore

    /// <summary>
    /// Any mode other than the three handled ones yields 0, and the matching setter ignores it.
    /// </summary>
    public int GetMedalScore(DCGameMode gameMode)
    {
        switch (gameMode)
        {
            case DCGameMode.AirGun:
                return MedalScoreAirGun;

            case DCGameMode.ShotGun:
                return MedalScoreShotgun;

            case DCGameMode.AirPistol:
                return MedalScoreAirPistol;

            default:
                return 0;
        }
    }
    public void SetMedalScore(DCGameMode gameMode, int score)
    {
        switch (gameMode)
        {
            case DCGameMode.AirGun:
                MedalScoreAirGun = score;
                break;

            case DCGameMode.ShotGun:
                MedalScoreShotgun = score;
                break;

            case DCGameMode.AirPistol:
                MedalScoreAirPistol = score;
                break;
        }
    }


    public int GetRecentSeasonNum(DCGameMode gameMode)
    {
        switch (gameMode)
        {
            case DCGameMode.AirGun:
                return recentAirgunSeasonNum;

            case DCGameMode.ShotGun:
                return recentShotgungunSeasonNum;

            case DCGameMode.AirPistol:
                return recentAirpistolSeasonNum;

            default:
                return 0;
        }
    }
    public void SetRecentSeasonNum(DCGameMode gameMode, int num)
    {
        switch (gameMode)
        {
            case DCGameMode.AirGun:
                recentAirgunSeasonNum = num;
                break;

            case DCGameMode.ShotGun:
                recentShotgungunSeasonNum = num;
                break;

            case DCGameMode.AirPistol:
                recentAirpistolSeasonNum = num;
                break;
        }
    }

    /// <summary>
    /// Uses recentGameMode, so callers get the season of whichever mode was played last.
    /// </summary>
    public int GetRecentSeasonNum()
    {
        Debug.Log("recentGameMode>>>>>>>>" + recentGameMode);
        return GetRecentSeasonNum(recentGameMode);
    }

    public void SetRecentSeasonNum(int num)
    {
        SetRecentSeasonNum(recentGameMode, num);
    }

    public int GetRecentStageNum(DCGameMode gameMode)
    {
        switch (gameMode)
        {
            case DCGameMode.AirGun:
                return recentAirgunStageNum;

            case DCGameMode.ShotGun:
                return recentShotgunStageNum;

            case DCGameMode.AirPistol:
                return recentAirpistolStageNum;

            default:
                return 0;
        }
    }

    public void SetRecentStageNum(DCGameMode gameMode, int num)
    {
        switch (gameMode)
        {
            case DCGameMode.AirGun:
                recentAirgunStageNum = num;
                break;

            case DCGameMode.ShotGun:
                recentShotgunStageNum = num;
                break;

            case DCGameMode.AirPistol:
                recentAirpistolStageNum = num;
                break;
        }
    }

    public int GetRecentStageNum()
    {
        return GetRecentStageNum(recentGameMode);
    }

    public void SetRecentStageNum(int num)
    {
        SetRecentStageNum(recentGameMode, num);
    }

    /// <summary>
    /// Returns the live list, not a copy, so callers that add seasons change this object; an
    /// unhandled mode returns null.
    /// </summary>
    public List<SeasonData> GetSeasonData(DCGameMode gameMode)
    {
        switch (gameMode)
        {
            case DCGameMode.AirGun:
                return airgunSeason;

            case DCGameMode.ShotGun:
                return shotgunSeason;

            case DCGameMode.AirPistol:
                return airpistolSeason;

            default:
                return null;
        }
    }

    public List<SeasonData> GetSeasonData()
    {
        return GetSeasonData(recentGameMode);
    }

    public int GetVSTotalReward(DCGameMode gameMode)
    {
        switch (gameMode)
        {
            case DCGameMode.AirGun:
                return airgunVSTotalReward;

            case DCGameMode.ShotGun:
                return shotgunVSTotalReward;

            case DCGameMode.AirPistol:
                return airpistolVSTotalReward;

            default:
                return 0;
        }
    }
    public int GetVSTotalReward()
    {
        return GetVSTotalReward(recentGameMode);
    }

    /// <summary>
    /// Picks the stage to highlight: the stage after the reference stage, or the reference stage
    /// itself when it is already the last one. If seasonNum is not the recent season, the reference
    /// is the last playable stage of that season; otherwise it is the stored recent stage. For
    /// example, with four stages and recent stage 1 the result is 2, and with recent stage 3 the
    /// result stays 3. seasonNum indexes the list directly, so it must lie within the season list.
    /// </summary>
    public int GetFocusStage(DCGameMode gameMode, int seasonNum)
    {
        List<SeasonData> seasonListData = GetSeasonData(gameMode);
        List<StageData> stageListData = seasonListData[seasonNum].stageList;

        StageData recentData;

        if (GetRecentSeasonNum(gameMode) != seasonNum)
        {
            recentData = StageData.GetLastPlayableData(stageListData);
        }
        else
        {
            recentData = stageListData[GetRecentStageNum(gameMode)];
        }

        if (recentData.stageNum < stageListData.Count - 1)
        {
            return recentData.stageNum + 1;
        }
        else
        {
            return recentData.stageNum;
        }
    }

    #endregion

    #region Data

    /// <summary>
    /// Fills empty item lists first, because the Contains checks below would fail on a null list.
    /// </summary>
    public void DataInit()
    {
        this.BasePurchasedItem();
        this.BaseEquippedItem();
        if (airgunSeason == null)
        {
            airgunSeason = new List<SeasonData>();
        }

        // A season list never stays empty after this: each mode starts with one SeasonData for
        // season 0.
        if (airgunSeason.Count == 0)
        {
            airgunSeason.Add(new SeasonData(DCGameMode.AirGun, 0, true));
        }

        if (shotgunSeason == null)
        {
            shotgunSeason = new List<SeasonData>();
        }

        if (shotgunSeason.Count == 0)
        {
            shotgunSeason.Add(new SeasonData(DCGameMode.ShotGun, 0, true));
        }

        if (airpistolSeason == null)
        {
            airpistolSeason = new List<SeasonData>();
        }

        if (airpistolSeason.Count == 0)
        {
            airpistolSeason.Add(new SeasonData(DCGameMode.AirPistol, 0, true));
        }

        // Saves created before these two items existed may lack them, so they are granted and also
        // equipped. They are equipped only when they were missing from the purchased list.
        if (!purchasedItemList.Contains("aPistol01"))
        {
            purchasedItemList.Add("aPistol01");
            equippedItemList.Add("aPistol01");
        }

        if (!purchasedItemList.Contains("goggle01"))
        {
            purchasedItemList.Add("goggle01");
            equippedItemList.Add("goggle01");
        }
    }

    /// <summary>
    /// Only a null or empty list gets the starter set; a list with any entry is left as it is, so
    /// missing starter items are not restored here.
    /// </summary>
    void BasePurchasedItem()
    {
        if (purchasedItemList == null)
        {
            purchasedItemList = new List<string>();
        }

        // 비어있다면 처음 무료구매로 제공하는 아이템으로 목록을 채워준다.
        if (purchasedItemList.Count == 0)
        {
            purchasedItemList.Add("aGun01");
            purchasedItemList.Add("sGun01");
            purchasedItemList.Add("aPistol01");
            purchasedItemList.Add("scope01");
            purchasedItemList.Add("glove01");
            purchasedItemList.Add("bullet01");
            purchasedItemList.Add("goggle01");
            purchasedItemList.Add("license01");
        }
    }

    void BaseEquippedItem()
    {
        if (equippedItemList == null)
        {
            equippedItemList = new List<string>();
        }

        // 비어있다면 처음 무료구매로 제공하는 아이템으로 목록을 채워준다.
        if (equippedItemList.Count == 0)
        {
            equippedItemList.Add("aGun01");
            equippedItemList.Add("sGun01");
            equippedItemList.Add("aPistol01");
            equippedItemList.Add("scope01");
            equippedItemList.Add("glove01");
            equippedItemList.Add("bullet01");
            equippedItemList.Add("goggle01");
            equippedItemList.Add("license01");
        }
    }

    #endregion

    #region Flag
    /// <summary>
    /// Returns -1 when the flag was never set, which callers can tell apart from a stored 0; the
    /// dictionary is created lazily on first access.
    /// </summary>
    public int GetFlag(string id)
    {
        if (flag == null)
        {
            flag = new Dictionary<string, ObscuredInt>();
        }

        if (flag.ContainsKey(ObscuredString.EncryptDecrypt(id)))
        {
            return flag[ObscuredString.EncryptDecrypt(id)];
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Overwrites any earlier value for the same id; the default of 1 lets a plain call mark a flag
    /// as set.
    /// </summary>
    public void SetFlag(string id, int value = 1)
    {

        if (flag == null)
        {
            flag = new Dictionary<string, ObscuredInt>();
        }

        flag[ObscuredString.EncryptDecrypt(id)] = value;
    }
    #endregion

    #region Cost

    /// <summary>
    /// Checks affordability without spending: free costs always pass, notAvailable always fails,
    /// and any other type falls through to false.
    /// </summary>
    public bool IsExistCost(DCCost cost)
    {
        switch (cost.type)
        {
            case DCCostType.notAvailable:
                return false;
            case DCCostType.free:
                return true;
            case DCCostType.bucks:
                if (bucks >= cost.amount)
                {
                    return true;
                }
                break;
            case DCCostType.coin:
                if (coin >= cost.amount)
                {
                    return true;
                }
                break;
        }

        return false;
    }
    /// <returns>is success founded</returns>
    public bool ConsumeCost(DCCost cost)
    {
        switch (cost.type)
        {
            case DCCostType.notAvailable:
                return false;
            case DCCostType.free:
                return true;
            case DCCostType.bucks:
                if (bucks >= cost.amount)
                {
                    Bucks -= cost.amount;
                    return true;
                }
                break;
            case DCCostType.coin:
                if (coin >= cost.amount)
                {
                    Coin -= cost.amount;
                    return true;
                }
                break;
        }

        return false;
    }

    /// <summary>
    /// Only bucks and coin are credited; free, notAvailable or a null cost leave the balances
    /// untouched.
    /// </summary>
    public void AddCost(DCCost cost)
    {
        if (cost != null)
        {
            switch (cost.type)
            {
                case DCCostType.bucks:
                    Bucks += cost.amount;
                    break;
                case DCCostType.coin:
                    Coin += cost.amount;
                    break;
            }
        }
    }

    /// <summary>
    /// A negative amount acts as a charge, and the property setters clamp the result at zero.
    /// </summary>
    public void AddCost(DCCostType type, int amount)
    {
        switch (type)
        {
            case DCCostType.bucks:
                Bucks += amount;
                break;
            case DCCostType.coin:
                Coin += amount;
                break;
        }
    }
    #endregion

    #region DailyRequire
    /// <summary>
    /// Both dates are midnight values, so the difference is a whole number of days: an attendance
    /// recorded today gives 0 and returns false, one recorded yesterday gives 1 and returns true.
    /// An unset value of 0 converts to a day long past, so the first check returns true.
    /// </summary>
    public bool CheckLastAttendanceDate()
    {
        System.DateTime lastAttendanceDateTime = DateTime.FromOADate(lastAttendanceDate);

        if ((DateTime.Today - lastAttendanceDateTime).TotalDays >= 1)
        {
            return true;
        }

        return false;
    }

    public void UpdateLastAttendanceDate()
    {
        lastAttendanceDate = System.DateTime.Today.ToOADate();
    }

    #endregion

    /// <summary>
    /// Returns the first equipped key whose ItemStatic type matches. If none matches, the base item
    /// for that type is added to the purchased list when absent and always appended to the equipped
    /// list, so this getter can change the lists.
    /// </summary>
    public string GetEquippedItemOf(DCItemType itemType)
    {
        if (equippedItemList == null)
        {
            return null;
        }

        for (var i = 0; i < equippedItemList.Count; ++i)
        {
            if (ItemStatic.dict[equippedItemList[i]].itemType == itemType)
            {
                return equippedItemList[i];
            }
        }

        var item = GetBaseItemOF(itemType);

        EmptyTypeItem(item);

        return item;
    }

    private string GetBaseItemOF(DCItemType itemType)
    {
        switch (itemType)
        {
            case DCItemType.Airgun:
                return "aGun01";

            case DCItemType.Shotgun:
                return "sGun01";

            case DCItemType.Airpistol:
                return "aPistol01";

            case DCItemType.Scope:
                return "scope01";

            case DCItemType.Glove:
                return "glove01";

            case DCItemType.Goggle:
                return "goggle01";

            case DCItemType.Bullet:
                return "bullet01";

            case DCItemType.License:
                return "license01";
        }

        return null;
    }

    /// <summary>
    /// Keeps purchased entries unique but appends to the equipped list without checking for
    /// duplicates.
    /// </summary>
    private void EmptyTypeItem(string item)
    {
        if (purchasedItemList.Exists(x => x.Equals(item)) == false)
        {
            purchasedItemList.Add(item);
        }

        equippedItemList.Add(item);
    } 

    /// <summary>
    /// Only the first equipped item carrying the requested option type counts; other items with the
    /// same option are not summed. The result is 0 when nothing matches or the list is null.
    /// </summary>
    public float GetEquippedItemOptionOf(ItemOption.OptionType itemOptionType)
    {
        if (equippedItemList == null)
        {
            return 0;
        }

        for (var i = 0; i < equippedItemList.Count; ++i)
        {
            if (ItemStatic.dict[equippedItemList[i]].itemOption.optionType == itemOptionType)
            {
                return ItemStatic.dict[equippedItemList[i]].itemOption.optionValue;
            }
        }

        return 0;
    }

    /// <summary>
    /// Replaces the currently equipped item of the same type. Because GetEquippedItemOf may first
    /// equip a base item, that item is removed again here before the new one is added. The new
    /// entry is keyed by the item's GameObject name, which must match a key in ItemStatic.dict for
    /// later lookups.
    /// </summary>
    public void EquipItem(ItemStatic itemData)
    {
        var unUseTarget = this.GetEquippedItemOf(itemData.itemType);

        if (string.IsNullOrEmpty(unUseTarget) == false)
        {
            equippedItemList.Remove(unUseTarget);
        }

        equippedItemList.Add(itemData.gameObject.name);
    }
}
