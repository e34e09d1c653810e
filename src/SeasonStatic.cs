/*
 * Holds per-season configuration on scene objects and indexes it in static collections. Once
 * StartFlag.isStart is set, each object registers itself in dict under its GameObject name in
 * Awake, then deactivates itself on enable. MakeList builds name-sorted lists per game mode, which
 * GetSeasonStatic indexes by season number. MakeList must therefore run after all objects have
 * awoken and before any lookup.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SeasonStatic : MonoBehaviour
{
    public static List<SeasonStatic> list;
    public static List<SeasonStatic> airgunList;
    public static List<SeasonStatic> shotgunList;
    public static List<SeasonStatic> airpistolList;
    public static Dictionary<string, SeasonStatic> dict;
    
    public DCGameMode gameMode;
    public GameObject playablePrefab;
    public string showcaseSpriteName;
    public string backgroundSceneName;
    public AnimationCurve targetScoreCurve;
    public int[] finalStarLimit;
    public DCCost[] finalRankReward;
    public DCCost firstGoldReward;
    public DCCost clearReward;
    public DCCost unlockCost;

    /// <summary>
    /// Points at whichever object ran Awake last.
    /// </summary>
    public static SeasonStatic Instance;

    private void Awake()
    {
        Instance = this;
        if (!StartFlag.isStart)
        {
            return;
        }
        if (dict == null)
        {
            dict = new Dictionary<string, SeasonStatic>();
        }
        // With duplicate names, the first object to wake keeps the entry.
        if (!dict.ContainsKey(gameObject.name))
        {
            dict.Add(gameObject.name, this);
        }
    }

    private void OnEnable()
    {
        gameObject.SetActive(false);
    }

    public static void MakeList()
    {
        if (dict != null)
        {
            list = (from kp in dict orderby kp.Key select kp.Value).ToList();
        }
        // Sorting is by name as a string, so a season's number is its position in that order;
        // "s10" sorts before "s2".
        airgunList = (from pair in dict where pair.Value.gameMode == DCGameMode.AirGun orderby pair.Key select pair.Value).ToList();
        shotgunList = (from pair in dict where pair.Value.gameMode == DCGameMode.ShotGun orderby pair.Key select pair.Value).ToList();
        airpistolList = (from pair in dict where pair.Value.gameMode == DCGameMode.AirPistol orderby pair.Key select pair.Value).ToList();
    }

    public static SeasonStatic GetSeasonStatic(DCGameMode gameMode, int seasonNum)
    {
        switch (gameMode)
        {
            case DCGameMode.AirGun:
                // An index outside the list throws ArgumentOutOfRangeException.
                return airgunList[seasonNum];
            case DCGameMode.ShotGun:
                return shotgunList[seasonNum];
            case DCGameMode.AirPistol:
                return airpistolList[seasonNum];
            default:
                return null;
        }
    }

    public int GetTargetScore(int stageNum)
    {
        int stageDigit = stageNum % 10;
        // Stages ending in 3, 8 or 9 have no target, so 13 and 28 return 0; others evaluate the
        // curve at the stage number, floor the result and clamp it to 0..60.
        if (stageDigit == 3 || stageDigit >= 8)
        {
            return 0;
        }
        return Mathf.Clamp(Mathf.FloorToInt(this.targetScoreCurve.Evaluate((float)stageNum)), 0, 60);
    }
}
