// Scene 1's design-data objects (seasons, items and boosts), which the game keeps as scene objects; here in
// their plainest working form: one season a mode, the free starting items and the two boosts the code names.
using System.Linq;
using UnityEngine;

public static class DesignData
{
    public static void Create()
    {
        // Season objects are named "<mode>Season" + the one-based two-digit number.
        Season("airgunSeason01", DCGameMode.AirGun, 45f, 58f);
        Season("shotgunSeason01", DCGameMode.ShotGun, 20f, 40f);
        Season("airpistolSeason01", DCGameMode.AirPistol, 40f, 55f);

        Item("aGun01", DCItemType.Airgun);
        Item("sGun01", DCItemType.Shotgun);
        Item("aPistol01", DCItemType.Airpistol);
        Item("scope01", DCItemType.Scope);
        Item("bullet01", DCItemType.Bullet);
        Item("goggle01", DCItemType.Goggle);
        Item("glove01", DCItemType.Glove);
        Item("license01", DCItemType.License);

        Boost("zoom");
        Boost("slow");
    }

    static void Season(string name, DCGameMode mode, float firstTarget, float lastTarget)
    {
        SeasonStatic season = GameScenes.Persistent(name).AddComponent<SeasonStatic>();
        season.gameMode = mode;
        // Target score over the season's hundred stages (ten matches of ten).
        season.targetScoreCurve = AnimationCurve.Linear(0f, firstTarget, 99f, lastTarget);
        season.finalStarLimit = Enumerable.Repeat(20, 10).ToArray();
        // Indexed by final rank - 1, where 3 is gold, 2 silver and 1 bronze.
        season.finalRankReward = new[]
        {
            new DCCost(DCCostType.coin, 100), new DCCost(DCCostType.coin, 200), new DCCost(DCCostType.coin, 500),
            new DCCost(DCCostType.coin, 0), new DCCost(DCCostType.coin, 0), new DCCost(DCCostType.coin, 0),
        };
        season.firstGoldReward = new DCCost(DCCostType.bucks, 10);
        season.clearReward = new DCCost(DCCostType.coin, 100);
        season.unlockCost = new DCCost(DCCostType.coin, 1000);
    }

    static void Item(string name, DCItemType type)
    {
        ItemStatic item = GameScenes.Persistent(name).AddComponent<ItemStatic>();
        item.itemType = type;
        item.itemName = name;
        item.cost = new DCCost(DCCostType.free);
    }

    /// <summary>A percentage boost of two levels: +10% for 100 coin, then +20% for 200 more.</summary>
    static void Boost(string name)
    {
        BoostStatic boost = GameScenes.Persistent(name).AddComponent<BoostStatic>();
        boost.isPercentage = true;
        boost.boostValue = new[] { 10, 20 };
        boost.boostCost = new[] { new DCCost(DCCostType.coin, 100), new DCCost(DCCostType.coin, 200) };
    }
}
