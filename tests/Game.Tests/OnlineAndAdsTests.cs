using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using com.obritra.sdk;
using com.unity3d.player;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class OnlineAndAdsTests : GameTest
{
    /// <summary>Boots from scene 0 as the device does, so UnityCallSDK is up and scene 1 is loaded.</summary>
    void Boot()
    {
        SceneManager.LoadScene(0);
        UnityHost.Run(4);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        U3dPlugin.Calls.Clear();
    }

    static T Make<T>(string name, GameObject parent = null) where T : Component
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }

    static DCTabSelect Tabs(string name, GameObject parent, int count)
    {
        DCTabSelect tabs = Make<DCTabSelect>(name, parent);
        tabs.tabs = new GameObject[count];
        for (int i = 0; i < count; i++) tabs.tabs[i] = new GameObject(name + i);
        return tabs;
    }

    static void Sprites(params string[] names)
    {
        var go = new GameObject("SpriteProvider");
        go.SetActive(false);
        go.AddComponent<SpriteProvider>().preparedSprite = System.Array.ConvertAll(names, n => new Sprite { name = n });
        go.SetActive(true);
    }

    [Fact]
    public void VersusTakesFeeOnceRivalScoresAndWinnerIsPaid()
    {
        Boot();
        UnityEngine.Random.InitState(13);
        Sprites("sample-icon1", "sample-wating");
        AppData.Instance.matchRewardCost = new[] { new DCCost(DCCostType.coin, 100), new DCCost(DCCostType.coin, 200),
            new DCCost(DCCostType.coin, 300), new DCCost(DCCostType.coin, 500) };
        GameData game = DataClass.Instance.gameData;
        UserData user = DataClass.Instance.userData;
        user.Coin = 1000;
        DataClass.Instance.SelectGameMode((int)DCGameMode.ShotGun);
        game.gameType = GameData.GameType.vsGame;
        // The rival simulation waits in the object registry, as the scene holds it.
        var rival = new GameObject("simulation-shotgunRivalVS");
        rival.SetActive(false);
        rival.AddComponent<SimulationShotgunVS>();
        GameObjectProvider.Instance.InsertObject(rival);

        // Lobby: the fee shows, Start finds no room and falls back to a bot after the waits.
        var lobby = new GameObject("vs");
        lobby.SetActive(false);
        VsUI vs = lobby.AddComponent<VsUI>();
        vs.titleText = Make<Text>("title", lobby);
        vs.feeText = Make<Text>("fee", lobby);
        vs.matchRewardText = Make<Text>("reward", lobby);
        vs.totalMatchRewardText = Make<Text>("total", lobby);
        vs.playerNameText = Make<Text>("playerName", lobby);
        vs.vsNameText = Make<Text>("vsName", lobby);
        vs.playerIconImage = Make<Image>("playerIcon", lobby);
        vs.playerFlagImage = Make<Image>("playerFlag", lobby);
        vs.vsIconImage = Make<Image>("vsIcon", lobby);
        vs.vsFlagImage = Make<Image>("vsFlag", lobby);
        vs.costImage = new[] { Make<Image>("cost0", lobby), Make<Image>("cost1", lobby) };
        vs.costSpr = new[] { new Sprite { name = "coin" }, new Sprite { name = "bucks" } };
        vs.vsSelect = Tabs("vsSelect", lobby, 2);
        vs.buttonSelect = Tabs("buttonSelect", lobby, 3);
        vs.vsAnim = Make<Animator>("vsAnim", lobby);
        vs.playInfoAnim = Make<Animator>("playInfo", lobby);
        lobby.SetActive(true);
        Assert.Equal("100", vs.feeText.text);
        Assert.Equal("200", vs.matchRewardText.text);

        vs.ButtonAct_Start();
        UnityHost.Run(30 * 14);
        Assert.Equal(900, user.Coin);
        Assert.True(game.isVSPlay);
        Assert.True(game.vsPlayerData.isBot);
        Assert.Equal(game.vsPlayerData.name, vs.vsNameText.text);
        Assert.Equal(2, vs.buttonSelect.GetCurrentTab());

        // Pre-match info readies the battle and starts the game.
        var sub = Make<SubGameControl>("SubGameControl");
        sub.fsm = sub.gameObject.AddComponent<PlayMakerFSM>();
        var infoObj = new GameObject("startVSInfo");
        infoObj.SetActive(false);
        StartVSInfoUI info = infoObj.AddComponent<StartVSInfoUI>();
        info.titleText = Make<Text>("title", infoObj);
        info.subTitleText = Make<Text>("subTitle", infoObj);
        info.matchRewardCostImage = new[] { Make<Image>("rewardImage", infoObj) };
        info.matchRewardCostText = Make<Text>("reward", infoObj);
        info.playerNameText = Make<Text>("playerName", infoObj);
        info.playerIconImage = Make<Image>("playerIcon", infoObj);
        info.vsNameText = Make<Text>("vsName", infoObj);
        info.vsIconImage = Make<Image>("vsIcon", infoObj);
        infoObj.SetActive(true);
        Assert.Equal("200", info.matchRewardCostText.text);
        Assert.Equal(game.vsPlayerData.name, info.vsNameText.text);
        UnityHost.Run(30 * 3 + 2);
        Assert.Contains("START", sub.fsm.SentEvents);

        // VS start; the unanswered battle turns to the bot rival, which shoots its six.
        DataClass.Instance.GameVSStart();
        var holder = new GameObject("char1st");
        holder.SetActive(false);
        game.currentChat1stOutfit = Make<CharOutfit>("outfit", holder);
        game.currentChat1stOutfit.anim = Make<Animator>("anim", holder);
        for (int shot = 0; shot < 6; shot++)
        {
            sub.GameAim();
            game.SetPlayerScore(2f);
            DataClass.Instance.VSShotResult();
        }
        Assert.Equal(1, DataClass.Instance.VSShotCondition());
        for (int i = 0; i < 30 * 30 && !DataClass.Instance.IsAllPlayerShotEnd(); i++) UnityHost.Step();
        Assert.True(rival.activeSelf);
        Assert.Equal(6, game.scoreboardList[1].shotCount);
        Assert.True(game.scoreboardList[1].GetTotalScore() < 12f);
        Assert.Equal(1, DataClass.Instance.VSRankCondition());

        DataClass.Instance.GameVSEnd();
        Assert.Equal(1100, user.Coin);
        Assert.Equal(200, (int)user.shotgunVSTotalReward);
        // The played (aimed) game keeps its fee on the way out.
        DataClass.Instance.CheckGameConfirmAndRestoreCost();
        Assert.Equal(1100, user.Coin);

        // Air pistol rooms are made and joined under the air path that the room lookup searches.
        game.selectedGameMode = DCGameMode.AirPistol;
        FirebaseDBManager.Instance.CreateRoom("u7");
        Assert.Equal("/room/air/room_u7", FirebaseDBManager.Instance.roomName);
        FirebaseDBManager.Instance.JoinRoom("room_u7", "u8", "u7");
        Assert.Equal("/room/air/room_u7", FirebaseDBManager.Instance.roomName);

        // A random battle draws any playable season, the highest one too.
        foreach (DCGameMode mode in new[] { DCGameMode.AirGun, DCGameMode.ShotGun, DCGameMode.AirPistol })
            user.GetSeasonData(mode).Add(new SeasonData(mode, 1, true));
        var drawn = new System.Collections.Generic.SortedSet<int>();
        for (int i = 0; i < 20; i++)
        {
            DataClass.Instance.MakeRandomBattleData();
            drawn.Add(game.selectedSeason);
        }
        Assert.Equal(new[] { 0, 1 }, drawn);
        Assert.Null(UnityHost.LastException);
    }

    [Fact]
    public void FinishedRewardAdPaysOnce()
    {
        Boot();
        // The result screen of a played stage; its coin button shows a rewarded ad (SDK id 52).
        StageSlotUI slot = Make<StageSlotUI>("stage0");
        slot.Init(DCGameMode.AirGun, 0);
        slot.ButtonAct_Select();
        DataClass.Instance.GameQualifyStart();
        DataClass.Instance.GameQualifyEnd();
        var result = new GameObject("result");
        result.SetActive(false);
        ResultUI resultUI = result.AddComponent<ResultUI>();
        resultUI.stageNumText = Make<Text>("stageNum", result);
        resultUI.scoreResultText = Make<Text>("score", result);
        resultUI.resultText = Make<Text>("resultText", result);
        resultUI.rewardText = Make<Text>("reward", result);
        resultUI.totalScoreText = Make<Text>("total", result);
        resultUI.newRecordMarkObj = new GameObject("newRecord");
        resultUI.nextBtnObj = new GameObject("next");
        resultUI.ptcFireWork = new GameObject("firework");
        resultUI.Lose = new GameObject("lose");
        result.SetActive(true);
        Cion coin = Make<Cion>("cion", result);
        int coinBefore = DataClass.Instance.userData.Coin;

        coin.ClickCion();
        Assert.Equal(coinBefore, DataClass.Instance.userData.Coin);
        UnityHost.Run(3);

        Assert.Contains("U3dCallIOSBackString|52|strNull|strNull", U3dPlugin.Calls);
        Assert.Contains("U3dCallIOS|52|strNull|strNull", U3dPlugin.Calls);
        Assert.Equal(coinBefore + 100, DataClass.Instance.userData.Coin);
        Assert.Equal("200", resultUI.rewardText.text);

        // With no ad ready the SDK is not asked to show one and nothing is paid.
        U3dPlugin.AdState = "0";
        coin.ClickCion();
        UnityHost.Run(3);
        Assert.Equal(coinBefore + 100, DataClass.Instance.userData.Coin);
        Assert.Single(U3dPlugin.Calls, c => c.StartsWith("U3dCallIOS|52|"));
        Assert.Null(UnityHost.LastException);
    }

    [Fact]
    public void BannerAndTimedInterstitialFollowTheSdkIntervals()
    {
        Boot();
        MaskMgr masks = Make<MaskMgr>("MaskMgr");
        masks.mask = new GameObject("mask");
        masks.mask.SetActive(false);
        PlayerPrefs.SetInt(PlayerPrefsIDS.CheckFirstInGame, 1);
        // The SDK reports the last interstitial closed: the 50 s countdown to the next starts.
        UnityPlayer.UnitySendMessage("UnityCallSDK", "SDKCallU3D", "106|");
        int frames = 0;
        while (!U3dPlugin.Calls.Contains("U3dCallIOS|106|strNull|strNull") && frames++ < 30 * 60) UnityHost.Step();
        Assert.InRange(frames / 30f, 49.5f, 51f);
        Assert.True(masks.mask.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        // The ad closes on the next frame: play resumes and the next one comes after the SDK's 30 s.
        UnityHost.Step();
        Assert.False(masks.mask.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        U3dPlugin.Calls.Clear();
        UnityHost.Run(30 * 31);
        Assert.Single(U3dPlugin.Calls, c => c == "U3dCallIOS|106|strNull|strNull");
        // The banner, first opened at boot, is asked for again every 30 s the SDK gave (at 30 s, 60 s ...).
        Assert.Single(U3dPlugin.Calls, c => c == "getAndRe|104||");
        Assert.Single(U3dPlugin.Calls, c => c == "U3dCallIOS|104|strNull|strNull");
        Assert.Null(UnityHost.LastException);
    }

    [Fact]
    public void LeaderboardsAndAchievementsRunFromResultAndSelectScreens()
    {
        Boot();
        Sprites("sample-icon1", "avatar-7");
        GameServiceManager service = GameServiceManager.Instance;
        bool? signedIn = null;
        service.SignIn(ok => signedIn = ok);
        Assert.True(signedIn);

        // A stage record: the game end reports the mode's total and unlocks the qualify achievement (runs clean).
        StageSlotUI slot = Make<StageSlotUI>("stage0");
        slot.Init(DCGameMode.AirGun, 0);
        slot.ButtonAct_Select();
        DataClass.Instance.GameQualifyStart();
        for (int shot = 0; shot < 6; shot++) DataClass.Instance.gameData.SetPlayerScore(10f);
        DataClass.Instance.GameQualifyEnd();
        Assert.True(DataClass.Instance.gameData.lastGameBreakRecord);
        Assert.Equal(60f, DataClass.Instance.gameData.currentStageData.maxScore);

        // Result and select screens open each mode's boards (their buttons need none of the screens' texts,
        // so the screens are left unbuilt under a hidden holder).
        var screens = new GameObject("screens");
        screens.SetActive(false);
        ResultUI result = Make<ResultUI>("result", screens);
        ResultVSUI resultVS = Make<ResultVSUI>("resultVS", screens);
        SeasonSelectUI select = Make<SeasonSelectUI>("seasonSelect", screens);
        foreach (DCGameMode mode in new[] { DCGameMode.AirGun, DCGameMode.ShotGun, DCGameMode.AirPistol })
        {
            DataClass.Instance.gameData.selectedGameMode = mode;
            select.gameMode = mode;
            result.ButtonAct_leaderboard();
            resultVS.ButtonAct_leaderboard();
            select.ButtonAct_TotalScore();
            select.ButtonAct_TotalMedal();
        }

        // Profile icons: a saved icon is served back, an unknown one falls back to the named sprite.
        service.SaveProfileIcon("avatar-7");
        Assert.True(service.IsProfileIcon("avatar-7"));
        Assert.Equal("avatar-7", service.GetProfileIcon("avatar-7", "sample-icon1").name);
        Assert.Equal("sample-icon1", service.GetProfileIcon("avatar-9", "sample-icon1").name);

        // Cloud save and load sign in behind the loading overlay and take it down once signed in.
        var loading = new GameObject("loading");
        loading.SetActive(false);
        GameObjectProvider.Instance.InsertObject(loading);
        service.CloudSave();
        Assert.False(loading.activeSelf);
        service.CloudLoad();
        Assert.False(loading.activeSelf);
        Assert.Null(UnityHost.LastException);
    }

    [Fact]
    public void SdkProgressCountersAndCodesReachThePlugin()
    {
        Boot();
        var menu = Make<DCButtonToSoundPop>("menu");
        menu.ClickMuskets();
        menu.ClickHandguns();
        menu.ClickHandguns();
        menu.ClickDarts();
        Assert.Equal(1, PlayerPrefs.GetInt("PlayGame_MusketsMax_1"));
        Assert.Equal(2, PlayerPrefs.GetInt("PlayGame_HandgunsMax_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayGame_FrisbeeMax_1"));
        Assert.Contains("getGameProgress|PlayGame_HandgunsMax_1||||", U3dPlugin.Calls);
        Assert.Contains("U3dCallIOS|120|strNull|strNull", U3dPlugin.Calls);

        // Result screens count finished games as they start.
        Make<Muskets>("muskets");
        Make<Muskets>("muskets2");
        Make<Handguns>("handguns");
        Make<Darts>("darts");
        Make<HandgunsPVP>("handgunsPVP");
        Make<FrisbeePVP>("frisbeePVP");
        Make<unityPVP>("musketsPVP");
        UnityHost.Step();
        Assert.Equal(2, PlayerPrefs.GetInt("FinishGame_Muskets_1_1_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("FinishGame_Handguns_1_1_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("FinishGame_Frisbee_1_1_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("FinishGame_HandgunsPVP_1_1_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("FinishGame_FrisbeePVP_1_1_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("FinishGame_MusketsPVP_1_1_1"));
        Assert.Contains("U3dCallIOS|125|strNull|strNull", U3dPlugin.Calls);

        // Codes: 904 on enable, then 500 at start; the 904/905 buttons; 999 only with its player shown.
        U3dPlugin.Calls.Clear();
        Make<unity500>("500");
        UnityHost.Step();
        Make<unity904>("904").Open904();
        Make<unity905>("905").Open905();
        var hidden = new GameObject("player");
        hidden.SetActive(false);
        var gate = new GameObject("999");
        gate.SetActive(false);
        gate.AddComponent<unity999>().Player = hidden;
        gate.SetActive(true);
        Assert.Equal(new[] { "U3dCallIOS|904|strNull|strNull", "U3dCallIOS|500|strNull|strNull",
            "U3dCallIOS|904|strNull|strNull", "U3dCallIOS|905|strNull|strNull" }, U3dPlugin.Calls);

        // Service line: shown for SDK state 2 or 3, blanked otherwise.
        U3dPlugin.AdState = "3";
        Text line = Make<Text>("kefu");
        line.gameObject.AddComponent<kefu>();
        UnityHost.Step();
        U3dPlugin.AdState = "1";
        Text blank = Make<Text>("kefu2");
        blank.gameObject.AddComponent<kefu>();
        UnityHost.Step();
        Assert.Equal("客服电话：4000000000", line.text);
        Assert.Equal(" ", blank.text);
        Assert.Null(UnityHost.LastException);
    }

    [Fact]
    public void AboutPageFillsTextsFromServedFilesAndKeepsTextOnError()
    {
        Boot();
        int port = FreePort();
        using var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        int served = 0;
        var server = new Thread(() =>
        {
            try
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx = listener.GetContext();
                    string path = ctx.Request.Url.AbsolutePath;
                    if (path == "/apk/raw/cchl/yszc.txt")
                    {
                        byte[] body = Encoding.UTF8.GetBytes("Privacy policy text");
                        ctx.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    else
                    {
                        ctx.Response.StatusCode = 404;
                    }
                    ctx.Response.Close();
                    Interlocked.Increment(ref served);
                }
            }
            catch (HttpListenerException) { }
            catch (System.ObjectDisposedException) { }
        }) { IsBackground = true };
        server.Start();
        WWW.Hosts["downloads.example"] = "127.0.0.1:" + port;
        try
        {
            // The SDK tells the company name.
            UnityPlayer.UnitySendMessage("UnityCallSDK", "GetCompanyName", "璀璨互联科技");
            UnityHost.Step();

            var panel = new GameObject("about");
            panel.SetActive(false);
            AboutUI about = panel.AddComponent<AboutUI>();
            about.companyName = Make<Text>("company", panel);
            about.zc = Make<Text>("zc", panel);
            about.xy = Make<Text>("xy", panel);
            about.zc.text = "old privacy";
            about.xy.text = "old agreement";
            about.xy.GetComponent<RectTransform>().sizeDelta = new Vector2(600f, 400f);
            about._xyRect = Make<RectTransform>("xyPanel", panel);
            about._zcRect = Make<RectTransform>("zcPanel", panel);
            about._BtYSZC = new GameObject("btYSZC");
            about._BtYHXY = new GameObject("btYHXY");
            about._BtGuanYu = new GameObject("btGuanYu");
            about._BtOpenGuanYu = new GameObject("btOpenGuanYu");
            panel.SetActive(true);
            Assert.Equal("公司名称：璀璨互联科技", about.companyName.text);

            // Both downloads are answered, then a few frames let them land.
            for (int i = 0; i < 400 && (Volatile.Read(ref served) < 2 || about.zc.text != "Privacy policy text"); i++)
            {
                UnityHost.Step();
                Thread.Sleep(5);
            }
            for (int i = 0; i < 5; i++)
            {
                Thread.Sleep(5);
                UnityHost.Step();
            }
            Assert.Equal("Privacy policy text", about.zc.text);
            // The agreement file is not served (404): its text stays as it was.
            Assert.Equal("old agreement", about.xy.text);
            Assert.Equal(420f, about._xyRect.sizeDelta.y);

            about.OpenGuanYu();
            Assert.True(about._BtGuanYu.activeSelf);
            Assert.False(about._BtYSZC.activeSelf);
            about.CloseGuanYu();
            Assert.False(about._BtGuanYu.activeSelf);
            Assert.True(about._BtYSZC.activeSelf);
            about.JingCai();
            Assert.Contains("U3dCallIOS|902|strNull|strNull", U3dPlugin.Calls);
            Assert.Null(UnityHost.LastException);
        }
        finally
        {
            WWW.Hosts.Remove("downloads.example");
            listener.Stop();
        }
    }
}
