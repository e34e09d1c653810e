// Scene 1's design-data objects (seasons and items), which the game keeps as scene objects; here in their
// plainest working form: one season a mode and the free starting items.
using UnityEngine;

public static class DesignData
{
    public static void Create()
    {
        Season("season-airgun-0", DCGameMode.AirGun, 95f, 104f);
        Season("season-shotgun-0", DCGameMode.ShotGun, 30f, 40f);
        Season("season-airpistol-0", DCGameMode.AirPistol, 85f, 95f);

        Item("aGun01", DCItemType.Airgun);
        Item("sGun01", DCItemType.Shotgun);
        Item("aPistol01", DCItemType.Airpistol);
        Item("scope01", DCItemType.Scope);
        Item("bullet01", DCItemType.Bullet);
        Item("goggle01", DCItemType.Goggle);
        Item("glove01", DCItemType.Glove);
        Item("license01", DCItemType.License);
    }

    static void Season(string name, DCGameMode mode, float firstTarget, float lastTarget)
    {
        SeasonStatic season = new GameObject(name).AddComponent<SeasonStatic>();
        season.gameMode = mode;
        // Target score over the ten stages of the season's one phase.
        season.targetScoreCurve = AnimationCurve.Linear(0f, firstTarget, 9f, lastTarget);
        season.finalStarLimit = new[] { 20 };
        season.finalRankReward = new[]
        {
            new DCCost(DCCostType.coin, 500), new DCCost(DCCostType.coin, 300), new DCCost(DCCostType.coin, 200),
            new DCCost(DCCostType.coin, 100), new DCCost(DCCostType.coin, 50), new DCCost(DCCostType.coin, 0),
        };
        season.firstGoldReward = new DCCost(DCCostType.bucks, 10);
        season.clearReward = new DCCost(DCCostType.coin, 100);
        season.unlockCost = new DCCost(DCCostType.coin, 1000);
    }

    static void Item(string name, DCItemType type)
    {
        ItemStatic item = new GameObject(name).AddComponent<ItemStatic>();
        item.itemType = type;
        item.itemName = name;
        item.cost = new DCCost(DCCostType.free);
    }
}
