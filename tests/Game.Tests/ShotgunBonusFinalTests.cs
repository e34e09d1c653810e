using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShotgunBonusFinalTests : GameTest
{
    /// <summary>Picks a stage as the stage screen does (season 0), adding it to the season first if the save lacks it.</summary>
    static void SelectStage(DCGameMode mode, int stageNum)
    {
        DataClass.Instance.SelectGameMode((int)mode);
        var stages = DataClass.Instance.userData.GetSeasonData(mode)[0].stageList;
        while (stages.Count <= stageNum) stages.Add(new StageData(mode, stages.Count, true));
        StageSlotUI slot = new GameObject("stageSlot").AddComponent<StageSlotUI>();
        slot.Init(mode, stageNum);
        slot.ButtonAct_Select();
    }

    /// <summary>The background scene's field: spawn points, the mode's characters (the first-person one carries the camera rig) and the sub-game FSM.</summary>
    static SubGameControl BuildField(DCGameMode mode)
    {
        FieldSpec field = new GameObject("FieldSpec").AddComponent<FieldSpec>();
        field.charPoint = new GameObject("charPoint").transform;
        field.chat1stPoint = new GameObject("chat1stPoint").transform;
        field.targetPoint = new GameObject("targetPoint").transform;
        field.fieldCam = new[] { new GameObject("fieldCam0"), new GameObject("fieldCam1") };
        AppData app = AppData.Instance;
        app.camControlPrefab = UnityHost.Asset(() =>
        {
            GameObject rig = new GameObject("camControl");
            new GameObject("cam", typeof(Camera)).transform.SetParent(rig.transform);
            return rig;
        });
        GameObject third = UnityHost.Asset(() => Character("char", false));
        GameObject first = UnityHost.Asset(() => Character("char1st", true));
        if (mode == DCGameMode.ShotGun) { app.charShotgun = third; app.char1stShotgun = first; }
        else if (mode == DCGameMode.AirGun) { app.charAirgun = third; app.char1stAirgun = first; }
        else { app.charAirpistol = third; app.char1stAirpistol = first; }
        GameObject sub = new GameObject("SubGameControl");
        SubGameControl control = sub.AddComponent<SubGameControl>();
        control.fsm = sub.AddComponent<PlayMakerFSM>();
        return control;
    }

    /// <summary>The skeet field: two launch pads 20 m ahead and the launcher with its clay prefab (a tagged box that breaks into fragments).</summary>
    static TargetLauncherControl BuildLauncher()
    {
        GameObject pad1 = new GameObject("pad1") { tag = "pad_1" };
        pad1.transform.position = new Vector3(-3f, 1f, 20f);
        pad1.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        GameObject pad2 = new GameObject("pad2") { tag = "pad_2" };
        pad2.transform.position = new Vector3(3f, 1f, 20f);
        pad2.transform.eulerAngles = new Vector3(0f, -90f, 0f);
        TargetLauncherControl launcher = new GameObject("launcher").AddComponent<TargetLauncherControl>();
        launcher.clayPref = UnityHost.Asset(() =>
        {
            GameObject clay = new GameObject("clay") { tag = "target" };
            clay.AddComponent<BoxCollider>();
            clay.AddComponent<TriggerLink>().targetControl = clay;
            clay.AddComponent<ClayPoint>();
            TargetClayMove move = clay.AddComponent<TargetClayMove>();
            new GameObject("anchor").transform.SetParent(clay.transform);
            GameObject burst = new GameObject("clayBreak");
            FragmentControl fragments = burst.AddComponent<FragmentControl>();
            fragments.exploPoint = burst.transform;
            fragments.fragmentAnchor = new GameObject("fragments").transform;
            fragments.fragmentAnchor.SetParent(burst.transform);
            new GameObject("piece", typeof(Rigidbody)).transform.SetParent(fragments.fragmentAnchor);
            fragments.life = 1f;
            move.breakPtc = burst.transform;
            return clay;
        }).transform;

        return launcher;
    }

    /// <summary>
    /// The gun's style and the aim point that the crosshair (TrackingAimPoint) would place; touch aiming is tested in AirgunStageTests,
    /// so the gun's input stays off and the test places the aim point.
    /// </summary>
    static Transform AimPoint(DCGameStyle style)
    {
        GunControl gun = new GameObject("GunControl").AddComponent<GunControl>();
        gun.gameStyle = style;
        gun.enabled = false;
        Transform aim = new GameObject("aimPoint").transform;
        DataClass.Instance.gameData.currentAimpoint1 = aim;
        return aim;
    }

    /// <summary>An object whose components awake only when the test activates it, after their fields are set.</summary>
    static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static RectTransform Rect(string name)
    {
        return (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
    }

    static GameObject Character(string name, bool firstPerson)
    {
        GameObject go = new GameObject(name);
        CharOutfit outfit = go.AddComponent<CharOutfit>();
        outfit.anim = go.AddComponent<Animator>();
        outfit.gloveTab = go.AddComponent<DCTab>();
        outfit.gloveRenderer = go.AddComponent<Renderer>();
        new GameObject("anchor").transform.SetParent(go.transform);
        if (firstPerson)
        {
            outfit.fpsCamPoint = new GameObject("fpsCamPoint").transform;
            outfit.fpsCamPoint.SetParent(go.transform);
        }
        return go;
    }

    /// <summary>The bonus target's graph from START: set up, rise, and move once up.</summary>
    static void PopUp(TargetBonusControl target)
    {
        target.fsm.SetState("pop");
        target.SetMode();
        target.TargetPop();
        UnityHost.Run(12);
        Assert.Equal("NEXT", target.fsm.SentEvents.Last());
        target.fsm.SetState("move");
        target.TargetMove();
    }

    static Transform Child(Transform parent, string name)
    {
        Transform child = new GameObject(name).transform;
        child.SetParent(parent, false);
        return child;
    }

    [Fact]
    public void SkeetClaysFlyAndFallAndARayHitScoresTwo()
    {
        Random.InitState(10);
        LoadMainScene();
        SelectStage(DCGameMode.ShotGun, 0);
        SubGameControl sub = BuildField(DCGameMode.ShotGun);
        Transform aim = AimPoint(DCGameStyle.ShotGun);

        BuildLauncher();
        // The in-game UI: canvas, off-screen arrows and the shot board.
        GameObject canvas = new GameObject("canvas", typeof(RectTransform)) { tag = "UICanvas" };
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1280f, 720f);
        ClayIndicator indicator = Inactive("clayIndicator").AddComponent<ClayIndicator>();
        indicator.indicator = new[] { Rect("arrow0"), Rect("arrow1") };
        indicator.indicatorDir = indicator.indicator;
        indicator.gameObject.SetActive(true);
        ScoreboardShotgun board = Inactive("scoreboardShotgun").AddComponent<ScoreboardShotgun>();
        board.scoreMark = new[] { new GameObject("mark0", typeof(Image)), new GameObject("mark1", typeof(Image)), new GameObject("mark2", typeof(Image)) };
        board.totalScoreText = board.gameObject.AddComponent<Text>();
        board.currentShotSelect = board.gameObject.AddComponent<DCSelect>();

        // The graph: start, init, first person, aim, then the launcher fires a pair.
        DataClass.Instance.GameQualifyStart();
        board.gameObject.SetActive(true);
        sub.GameInitShotgun();
        sub.QualifyStart();
        sub.GameAim();
        sub.fsm.SetState("clayShooting1");
        sub.GameClayFire(1);
        GameData gameData = DataClass.Instance.gameData;

        UnityHost.Run(20); // 0.67 s: the first clay is up and climbing
        GameObject clay0 = gameData.currentTargetObj[0];
        Vector3 launched = clay0.transform.position;
        UnityHost.Step();
        Assert.True(clay0.transform.position.y > launched.y);

        // A shot straight at it: a ray hit breaks it into fragments and scores 2; the graph then counts the shot.
        aim.position = clay0.transform.position;
        sub.GameFire();
        Assert.Equal("FIRE", sub.fsm.SentEvents.Last());
        Assert.Null(gameData.currentTargetObj[0]);
        Assert.NotNull(Object.FindObjectOfType<FragmentControl>());
        DataClass.Instance.ShotResult();

        // The second clay crosses the right edge (its arrow shows there), then falls below the ground: time over.
        UnityHost.Run(55);
        Assert.True(indicator.indicator[0].gameObject.activeSelf);
        Assert.Equal(640f, indicator.indicator[0].anchoredPosition.x);
        UnityHost.Run(90);
        Assert.Null(gameData.currentTargetObj[1]);
        Assert.Equal("CLAY_TIME_OVER", sub.fsm.SentEvents.Last());
        DataClass.Instance.ClayIsTimeOut();
        DataClass.Instance.ShotResult();

        Assert.Equal(new[] { 2f, 0f }, gameData.scoreboardList[0].scoreList);
        Assert.Equal(Color.yellow, board.scoreMark[0].GetComponent<Image>().color);
        Assert.Equal(Color.red, board.scoreMark[1].GetComponent<Image>().color);
        Assert.False(board.scoreMark[2].activeSelf);
        Assert.Equal("1<color=yellow><size=30>/20</size></color>", board.totalScoreText.text);
        Assert.Null(Object.FindObjectOfType<TargetClayMove>());
        Assert.Null(Object.FindObjectOfType<FragmentControl>());
        Assert.Null(UnityHost.LastException);
    }

    [Fact]
    public void SkeetShotAtThePadBeforeTheClayIsUpIsAMiss()
    {
        Random.InitState(14);
        LoadMainScene();
        SelectStage(DCGameMode.ShotGun, 0);
        SubGameControl sub = BuildField(DCGameMode.ShotGun);
        Transform aim = AimPoint(DCGameStyle.ShotGun);
        BuildLauncher();
        DataClass.Instance.GameQualifyStart();
        sub.GameInitShotgun();
        sub.QualifyStart();
        sub.GameAim();
        sub.fsm.SetState("clayShooting1");
        sub.GameClayFire(1);
        GameData gameData = DataClass.Instance.gameData;

        // The launcher turns the aim toward the pad until the clay is up; a shot there breaks nothing.
        UnityHost.Run(3);
        aim.position = gameData.currentTargetObj[0].transform.position;
        sub.GameFire();
        Assert.Equal("FIRE", sub.fsm.SentEvents.Last());
        Assert.Equal(new[] { 0f }, gameData.scoreboardList[0].scoreList);
        Assert.Equal(1, gameData.noHitCount);
        UnityHost.Run(20);
        Assert.NotNull(gameData.currentTargetObj[0].GetComponent<TargetClayMove>());
    }

    [Fact]
    public void BonusHitsCountUntilTimeOverAndPayTenCoinsAHit()
    {
        Random.InitState(11);
        LoadMainScene();
        SelectStage(DCGameMode.AirGun, 3);
        SubGameControl sub = BuildField(DCGameMode.AirGun);
        Transform aim = AimPoint(DCGameStyle.Bonus);
        new GameObject("canvas", typeof(RectTransform)) { tag = "UICanvas" };
        new GameObject("uiAnchor") { tag = "UIAnchor" };
        // The scene's prefab stock, holding the hit/miss message.
        PrefabProvider.Instance = null;
        PrefabProvider prefabs = Inactive("PrefabProvider").AddComponent<PrefabProvider>();
        prefabs.preparedPrefab = new[] { UnityHost.Asset(() =>
        {
            GameObject message = new GameObject("bonusHitMessage");
            message.AddComponent<BonusHitMessageUI>().markTab = new[] { message.AddComponent<DCTab>() };
            return message;
        }) };
        prefabs.gameObject.SetActive(true);

        // One pop-up target 10 m ahead in the normal set (the hunting set is for shotgun).
        TargetBonusClusterControl cluster = Inactive("cluster").AddComponent<TargetBonusClusterControl>();
        cluster.normalTargetTab = new GameObject("normal").transform;
        cluster.huntingTargetTab = new GameObject("hunting").transform;
        new GameObject("hunt0").transform.SetParent(cluster.huntingTargetTab);
        cluster.targetBonus = new TargetBonusControl[1];
        cluster.checkIntervalCurve = AnimationCurve.Linear(0f, 1f, 30f, 1f);
        TargetBonusControl target = new GameObject("target0").AddComponent<TargetBonusControl>();
        target.transform.SetParent(cluster.normalTargetTab);
        target.transform.position = new Vector3(0f, 0f, 10f);
        target.fsm = target.gameObject.AddComponent<PlayMakerFSM>();
        target.targetStateTab = target.gameObject.AddComponent<DCTab>();
        target.xAnimAnchor = Child(target.transform, "x");
        target.rotAnimAnchor = Child(target.xAnimAnchor, "rot");
        target.yAnimAnchor = Child(target.rotAnimAnchor, "y");
        target.scaleAnchor = Child(target.yAnimAnchor, "scale");
        target.targetAnchor = Child(target.scaleAnchor, "board");
        target.targetAnchor.gameObject.tag = "target";
        target.targetAnchor.gameObject.AddComponent<BoxCollider>();
        target.targetAnchor.gameObject.AddComponent<TriggerLink>().targetControl = target.gameObject;
        target.explodeFXPrefab = UnityHost.Asset(() => new GameObject("bonusBreakFX"));
        target.activeTimeCurve = AnimationCurve.Linear(0f, 3f, 30f, 3f);
        target.yShowPos = 0f;
        cluster.gameObject.SetActive(true);

        ScoreboardBonus board = new GameObject("scoreboardBonus").AddComponent<ScoreboardBonus>();
        board.lifeHeartObj = new[] { new GameObject("heart0"), new GameObject("heart1"), new GameObject("heart2") };
        board.totalScoreText = board.gameObject.AddComponent<Text>();
        BonusTimeUI timer = Inactive("bonusTime").AddComponent<BonusTimeUI>();
        timer.timeText = timer.gameObject.AddComponent<Text>();
        timer.bgImage = timer.gameObject.AddComponent<Image>();

        // The graph: start, init, first person, targets on, the 30 s clock runs while aiming.
        DataClass.Instance.GameBonusStart();
        sub.GameInitBonus();
        sub.BonusStart();
        target.InitTarget();
        sub.BonusTargetStart();
        sub.GameBonusAim();
        sub.fsm.SetState("aim");
        timer.gameObject.SetActive(true);
        UnityHost.Run(40);
        Assert.Equal(new[] { "START" }, target.fsm.SentEvents);

        // The target's graph: pop up and move; left alone it times out and goes down, and the cluster pops it again.
        PopUp(target);
        UnityHost.Run(130);
        Assert.Equal("TIMEOUT", target.fsm.SentEvents.Last());
        target.TargetDown();
        UnityHost.Run(12);
        Assert.Equal("NEXT", target.fsm.SentEvents.Last());
        target.fsm.SetState("hide");
        target.InitTarget();
        UnityHost.Run(31);
        Assert.Equal("START", target.fsm.SentEvents.Last());
        PopUp(target);

        // A shot at the board breaks it (hit message, BREAK) and counts 1; a shot at nothing counts 0.
        aim.position = target.targetAnchor.position;
        sub.GameFire();
        Assert.Equal("BREAK", target.fsm.SentEvents.Last());
        Assert.Equal("FIRE", sub.fsm.SentEvents.Last());
        DataClass.Instance.BonusShotResult();
        Assert.Equal("1", board.totalScoreText.text);
        target.TargetBreak();
        aim.position = new Vector3(5f, 5f, 10f);
        sub.GameFire();
        DataClass.Instance.BonusShotResult();
        Assert.Equal(new[] { 1f, 0f }, DataClass.Instance.gameData.scoreboardList[0].scoreList);
        BonusHitMessageUI[] messages = Object.FindObjectsOfType<BonusHitMessageUI>();
        Assert.Equal(new[] { 0, 1 }, messages.Select(m => m.markTab[0].GetCurrentTab()).ToArray());
        Assert.DoesNotContain("GAMEOVER", sub.fsm.SentEvents); // three hearts left
        Assert.Equal(0, DataClass.Instance.BonusShotCondition());

        // The clock runs out: TIMEOVER, then the end pays 10 coins a hit on the first try and opens stage 4.
        UnityHost.Run(900);
        Assert.Equal("TIMEOVER", sub.fsm.SentEvents.Last());
        Assert.Equal(" 0.<size=70>00</size>", timer.timeText.text);
        int coin = DataClass.Instance.userData.Coin;
        DataClass.Instance.GameBonusEnd();
        Assert.Equal(coin + 10, DataClass.Instance.userData.Coin);
        Assert.True(DataClass.Instance.gameData.currentSeasonData.stageList[4].isPlayable);
        BonusRewardDisplay reward = Inactive("bonusReward").AddComponent<BonusRewardDisplay>();
        reward.rewardText = reward.gameObject.AddComponent<Text>();
        reward.gameObject.SetActive(true);
        Assert.Equal("10 <size=36>Coin</size>", reward.rewardText.text);
        Assert.Null(UnityHost.LastException);
    }

    [Fact]
    public void SkeetFinalEliminatesRivalsUntilThePlayerWinsGoldAndMedal()
    {
        // Rival simulations enabled before the game has started stay idle.
        GameObject idle = new GameObject("idleRivals");
        idle.AddComponent<SimulationAirgunRival>();
        idle.AddComponent<SimulationAirgunVS>();
        UnityHost.Run(2);
        Assert.Null(UnityHost.LastException);

        Random.InitState(12);
        LoadMainScene();
        SelectStage(DCGameMode.ShotGun, 9);
        AppData.Instance.medalScore = new[] { 1, 2, 3 };
        SubGameControl sub = BuildField(DCGameMode.ShotGun);
        Transform aim = AimPoint(DCGameStyle.ShotGun);
        GameData gameData = DataClass.Instance.gameData;
        BuildLauncher();
        ScoreboardShotgunFinal board = Inactive("scoreboardShotgunFinal").AddComponent<ScoreboardShotgunFinal>();
        board.shotCountObj = Enumerable.Range(0, 24).Select(i => new GameObject("shot" + i, typeof(Image))).ToArray();
        board.nameText = Enumerable.Range(0, 6).Select(i => new GameObject("name" + i).AddComponent<Text>()).ToArray();
        board.scoreText = Enumerable.Range(0, 6).Select(i => new GameObject("score" + i).AddComponent<Text>()).ToArray();
        GameObject rivals = Inactive("simulation-shotgunRival");
        rivals.AddComponent<SimulationShotgunRival>();

        // The graph: start, init, board up; each round the rivals shoot while the player takes two pairs.
        DataClass.Instance.GameFinalStart();
        sub.GameInitShotgun();
        sub.FinalStart();
        board.gameObject.SetActive(true);
        Assert.Equal("凯迪", board.nameText[1].text);
        int rank = 0;
        for (int round = 1; rank == 0; round++)
        {
            rivals.SetActive(true);
            for (int pair = 0; pair < 2; pair++)
            {
                sub.fsm.SetState("clayShooting2");
                sub.GameClayFire(2);
                UnityHost.Run(20);
                aim.position = gameData.currentTargetObj[0].transform.position;
                sub.GameFire();
                DataClass.Instance.FinalShotResult();
                // The second of each pair passes 0.6 m over its clay: no ray hit, but inside the 2° cone.
                UnityHost.Run(10);
                aim.position = gameData.currentTargetObj[1].transform.position + new Vector3(0f, 0.6f, 0f);
                sub.GameFire();
                DataClass.Instance.FinalShotResult();
            }
            Assert.Equal(new[] { 2f, 1f, 2f, 1f }, gameData.scoreboardList[0].scoreList);
            Assert.Equal(new[] { Color.yellow, Color.white, Color.yellow, Color.white }, board.shotCountObj.Take(4).Select(o => o.GetComponent<Image>().color));
            UnityHost.Run(240);
            Assert.True(DataClass.Instance.IsAllPlayerShotEnd());
            Assert.Equal(1, DataClass.Instance.FinalShotCondition());
            rivals.SetActive(false);
            rank = DataClass.Instance.FinalRankCondition();
            DataClass.Instance.GameIntermission();
            // One rival more is out each round, shown in red; the player keeps every clay.
            Assert.Equal(round, gameData.scoreboardList.Count(b => b.shotCount < 0));
            Assert.Equal(round, board.scoreText.Count(t => t.color == Color.red));
            Assert.Equal((4 * round).ToString(), board.scoreText[0].text);
        }
        Assert.Equal(1, rank);
        Assert.Equal(5, gameData.currentShotCount);

        // The end: first place is a first gold, paying the first-gold reward and the gold medal score.
        int bucks = DataClass.Instance.userData.Bucks;
        DataClass.Instance.GameFinalEnd();
        Assert.Equal(3, gameData.currentStageData.finalRank);
        Assert.Equal(bucks + 10, DataClass.Instance.userData.Bucks);
        Assert.Equal(3, DataClass.Instance.userData.MedalScoreShotgun);
        ResultFinalUI result = Inactive("resultFinal").AddComponent<ResultFinalUI>();
        result.rankText = Enumerable.Range(0, 6).Select(i => new GameObject("rank" + i).AddComponent<Text>()).ToArray();
        result.rewardCost = new GameObject("reward").AddComponent<DCCostControl>();
        result.rewardCost.amountText = result.rewardCost.gameObject.AddComponent<Text>();
        result.medalScoreText = new GameObject("medal").AddComponent<Text>();
        result.titleText = new GameObject("title").AddComponent<Text>();
        result.totalMedalScoreText = new GameObject("totalMedal").AddComponent<Text>();
        result.nextBtn = new GameObject("next");
        result.medalTeb = result.gameObject.AddComponent<DCTab>();
        result.focusTab = result.gameObject.AddComponent<DCTab>();
        result.freeAdBtn = new GameObject("freeAd").AddComponent<Button>();
        result.gameObject.SetActive(true);
        Assert.Equal("20.0", result.rankText[0].text);
        Assert.Equal(Color.black, result.rankText[0].color);
        Assert.Equal("+3", result.medalScoreText.text);
        Assert.Equal("3", result.totalMedalScoreText.text);
        Assert.Equal(0, result.medalTeb.GetCurrentTab());
        Assert.True(result.freeAdBtn.gameObject.activeSelf);
        Assert.Null(UnityHost.LastException);
    }

    [Fact]
    public void FinalPlayerOutFirstGetsTheFailedScreenAndNoReward()
    {
        Random.InitState(13);
        LoadMainScene();
        SelectStage(DCGameMode.ShotGun, 9);
        SubGameControl sub = BuildField(DCGameMode.ShotGun);
        Transform aim = AimPoint(DCGameStyle.ShotGun);
        aim.position = new Vector3(0f, 30f, 20f); // at the sky
        GameData gameData = DataClass.Instance.gameData;
        GameObject rivals = Inactive("simulation-shotgunRival");
        rivals.AddComponent<SimulationShotgunRival>();

        DataClass.Instance.GameFinalStart();
        sub.GameInitShotgun();
        sub.FinalStart();
        rivals.SetActive(true);
        for (int shot = 0; shot < 4; shot++)
        {
            sub.GameFire();
            DataClass.Instance.FinalShotResult();
            UnityHost.Run(30);
        }
        UnityHost.Run(150);
        Assert.True(DataClass.Instance.IsAllPlayerShotEnd());
        Assert.Equal(2, DataClass.Instance.FinalRankCondition()); // out with five still in
        Assert.Equal(-1, gameData.scoreboardList[0].shotCount);

        int coin = DataClass.Instance.userData.Coin, bucks = DataClass.Instance.userData.Bucks;
        DataClass.Instance.GameFinalEnd();
        Assert.Equal(6, gameData.GetPlayerFinalRank());
        Assert.Equal(0, gameData.currentStageData.finalRank);
        Assert.Equal(coin, DataClass.Instance.userData.Coin);
        Assert.Equal(bucks, DataClass.Instance.userData.Bucks);
        Assert.Equal(0, DataClass.Instance.userData.MedalScoreShotgun);
        Assert.Equal(10, gameData.currentSeasonData.stageList.Count);
        ResultFinalFailedUI failed = Inactive("resultFinalFailed").AddComponent<ResultFinalFailedUI>();
        failed.titleText = failed.gameObject.AddComponent<Text>();
        failed.gameObject.SetActive(true);
        Assert.Equal("Final Round 1", failed.titleText.text);
        Assert.Null(UnityHost.LastException);
    }
}
