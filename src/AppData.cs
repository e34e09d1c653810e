/*
 * Holds app-wide data set up in the scene, behind one static instance. That data covers the char
 * and char1st prefabs per game mode, button colours, reward and cost tables, medal scores, and
 * local data entries. The lookup methods map a game mode to its matching field and fall back to
 * gray or null for any other mode.
 */
using UnityEngine;

public class AppData : MonoBehaviour
{
    public static AppData Instance;

    public GameObject charAirgun;
    public GameObject char1stAirgun;
    public GameObject charShotgun;
    public GameObject char1stShotgun;
    public GameObject charAirpistol;
    public GameObject char1stAirpistol;

    public Color airgunSeasonBtnColor;
    public Color airgunStageBtnColor;
    public Color shotgunSeasonBtnColor;
    public Color shotgunStageBtnColor;
    public Color airpistolSeasonBtnColor;
    public Color airpistolStageBtnColor;

    public GameObject targetAirgun;
    public GameObject camControlPrefab;

    public DCCost[] finalRankReward;
    public DCCost firstGoldReward;
    public DCCost[] matchRewardCost;
    public DCCost randomBattleMatchReward;
    public DCCost randomBattleCost;
    public DCCost[] vsRewardUnlockCost;

    public int[] medalScore;

    /// <summary>
    /// Searched in order by localCode through GetLocalData.
    /// </summary>
    public LocalData[] localData;

    /// <summary>
    /// Returns the first entry whose localCode matches. It returns null when the array is
    /// unassigned or nothing matches.
    /// </summary>
    public LocalData GetLocalData(string localCode)
    {
        if (localData == null) {
            return null;
        }

        for (int i = 0; i < localData.Length; i++) {
            if (localData[i].localCode == localCode) {
                return localData[i];
            }
        }

        return null;
    }

    /// <summary>
    /// The first instance to wake becomes Instance, and any later copy destroys its own GameObject,
    /// so the first one's scene values stay in effect.
    /// </summary>
    void Awake()
    {
        if (Instance != null) {
            Destroy(gameObject);
        }
        else {
            Instance = this;
        }
    }

    /// <summary>
    /// A tryCount of 0 or 1 pays 10, and any later try pays 5. For example, tryCount 3 returns 5.
    /// </summary>
    public int GetRewardForBonusStage(int tryCount)
    {
        if (tryCount <= 1) {
            return 10;
        }
        else {
            return 5;
        }
    }

    public Color GetSeasonBtnColor(DCGameMode gameMode)
    {
        switch (gameMode) {
            case DCGameMode.AirGun:
                return airgunSeasonBtnColor;
            case DCGameMode.ShotGun:
                return shotgunSeasonBtnColor;
            case DCGameMode.AirPistol:
                return airpistolSeasonBtnColor;
            default:
                // Modes without a configured colour get gray instead of failing.
                return Color.gray;
        }
    }

    public Color GetStageBtnColor(DCGameMode gameMode)
    {
        switch (gameMode) {
            case DCGameMode.AirGun:
                return airgunStageBtnColor;
            case DCGameMode.ShotGun:
                return shotgunStageBtnColor;
            case DCGameMode.AirPistol:
                return airpistolStageBtnColor;
            default:
                return Color.gray;
        }
    }

    public GameObject GetCharObj(DCGameMode gameMode)
    {
        switch (gameMode) {
            case DCGameMode.AirGun:
                return charAirgun;
            case DCGameMode.ShotGun:
                return charShotgun;
            case DCGameMode.AirPistol:
                return charAirpistol;
            default:
                // Callers get null for modes without a character prefab and must handle it.
                return null;
        }
    }

    public GameObject GetChar1stObj(DCGameMode gameMode)
    {
        switch (gameMode) {
            case DCGameMode.AirGun:
                return char1stAirgun;
            case DCGameMode.ShotGun:
                return char1stShotgun;
            case DCGameMode.AirPistol:
                return char1stAirpistol;
            default:
                return null;
        }
    }
}
