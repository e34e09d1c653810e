using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ProgressTests : GameTest
{
    string UserFile(string suffix = "") { return Path.Combine(dataPath, "userData" + suffix + ".bytes"); }

    /// <summary>A new run of the program on this test's data folder: GameTest's constructor empties engine and statics.</summary>
    void Restart()
    {
        new ProgressTests();
        Application.persistentDataPath = dataPath;
    }

    [Fact]
    public void LoadingScreenSignsInAndLoadsNextSceneWithGauge()
    {
        LoadMainScene();
        GameObject startBtn = null, notice = null, gauge = null;
        LoadSceneUI ui = null;
        UnityHost.Build(() =>
        {
            startBtn = new GameObject("StartButton");
            notice = new GameObject("LoadingNotice");
            DCTabSelect tab = new GameObject("Interact").AddComponent<DCTabSelect>();
            tab.tabs = new[] { startBtn, notice };
            gauge = new GameObject("Gauge");
            ui = new GameObject("LoadSceneUI").AddComponent<LoadSceneUI>();
            ui.sceneName = "title";
            ui.waitTime = 1f;
            ui.gaugeObj = gauge;
            ui.interect = tab;
        });
        Assert.False(startBtn.activeSelf);
        Assert.Equal(0f, gauge.transform.localScale.x);

        UnityHost.Run(25);
        Assert.False(startBtn.activeSelf);
        UnityHost.Run(10);
        Assert.True(startBtn.activeSelf);

        GameData gameData = DataClass.Instance.gameData;
        UserData user = DataClass.Instance.userData;
        ui.ButtonAct_Start();
        Assert.True(notice.activeSelf);
        Assert.False(startBtn.activeSelf);
        var widths = new List<float>();
        for (int i = 0; i < 20 && SceneManager.GetActiveScene().name != "title"; i++)
        {
            UnityHost.Step();
            widths.Add(gauge.transform.localScale.x);
        }

        Assert.Equal("title", SceneManager.GetActiveScene().name);
        // The start scene's singletons came along, with the signed-in player.
        Assert.True(DataClass.Instance);
        Assert.True(GameControl.Instance);
        Assert.Same(gameData, DataClass.Instance.gameData);
        Assert.NotNull(gameData.playerData);
        Assert.Same(user.equippedItemList, gameData.playerData.equippedItemList);
        // The stand-in's load reports 0.3, 0.6, then 0.9 and loads; the gauge shows 0.8 of it.
        Assert.Contains(0.3f * 0.8f, widths);
        Assert.Contains(0.6f * 0.8f, widths);
        Assert.Null(UnityHost.LastException);
    }

    [Fact]
    public void SaveThenFreshLoadGivesBackProgress()
    {
        LoadMainScene();
        UserData user = DataClass.Instance.userData;
        user.Bucks = 1234;
        user.Coin = 567;
        user.airgunSeason.Add(new SeasonData(DCGameMode.AirGun, 1, true));
        DataClass.Instance.SaveUserData();

        Restart();
        LoadMainScene();

        user = DataClass.Instance.userData;
        Assert.Equal(1234, user.Bucks);
        Assert.Equal(567, user.Coin);
        Assert.Equal(new[] { 0, 1 }, user.airgunSeason.ConvertAll(s => s.seasonNum));
        Assert.True(user.airgunSeason[1].isPlayable);
        Assert.Single(user.shotgunSeason);
        Assert.Null(UnityHost.LastException);

        // A file written while a user id is set is read back under that user's name.
        DCFileManager.userID = "u1";
        user.Bucks = 4321;
        DCFileManager.writeFileData("userData", new DCFileData("userData", user));
        Restart();
        DCFileManager.userID = "u1";
        Assert.Equal(4321, DCFileManager.readFileBodyT<UserData>("userData").Bucks);

        // An update-type version merges a body of tables: new entries come in, dropped ones go, saved values stay.
        var data = new DCFileData(new Version(1, 0), "d", DCFileVersionControlType.update, new Dictionary<string, Hashtable> {
            ["a"] = new Hashtable { ["x"] = 1 }, ["gone"] = new Hashtable() });
        data.versionControl(new DCFileData(new Version(2, 0), "d", DCFileVersionControlType.update, new Dictionary<string, Hashtable> {
            ["a"] = new Hashtable { ["x"] = 9, ["y"] = 2 }, ["b"] = new Hashtable() }));
        var body = (Dictionary<string, Hashtable>)data.fileBody;
        Assert.Equal(new[] { "a", "b" }, body.Keys);
        Assert.Equal(1, body["a"]["x"]);
        Assert.Equal(2, body["a"]["y"]);
    }

    [Fact]
    public void FirstRunStartsFromSeedAndCorruptMainFileFallsBackToBackup()
    {
        LoadMainScene();
        Assert.False(File.Exists(UserFile()));
        UserData user = DataClass.Instance.userData;
        Assert.NotNull(user);
        Assert.Equal(0, user.Bucks);

        user.Bucks = 111;
        DataClass.Instance.SaveUserData();
        user.Bucks = 222;
        DataClass.Instance.SaveUserData();
        Assert.True(File.Exists(UserFile("_backup")));
        Assert.False(File.Exists(UserFile("_copy")));
        File.WriteAllBytes(UserFile(), Encoding.ASCII.GetBytes("not a save file"));

        Restart();
        LoadMainScene();

        Assert.Equal(111, DataClass.Instance.userData.Bucks);
        Assert.Null(UnityHost.LastException);
    }

    [Fact]
    public void AttendanceGiftPaysTenOnceADayAndAdDoublesIt()
    {
        SceneManager.LoadScene(0);
        UnityHost.Run(4);
        UnityHost.RegisterPrefab("UI/AttendanceGift", () =>
        {
            GameObject panel = new GameObject("AttendanceGift");
            AttendanceGift gift = panel.AddComponent<AttendanceGift>();
            gift.rewardText = new GameObject("RewardText").AddComponent<Text>();
            gift.rewardText.transform.SetParent(panel.transform);
            gift.freeAdBtn = new GameObject("FreeAdButton").AddComponent<Button>();
            gift.freeAdBtn.transform.SetParent(panel.transform);
            return panel;
        });
        GameObject anchor = null;
        UnityHost.Build(() =>
        {
            DCResourceProvider provider = new GameObject("DCResourceProvider").AddComponent<DCResourceProvider>();
            provider.isPrimary = true;
            provider.resourcesList = new List<DCResourceProvider.ResourceEntity>
            {
                new DCResourceProvider.ResourceEntity { name = "attendanceGift", path = "UI/AttendanceGift", type = DCResourceProvider.ResourceType.GameObject },
            };
            anchor = new GameObject("UIAnchor") { tag = "UIAnchor" };
        });
        UserData user = DataClass.Instance.userData;
        int bucks = user.Bucks;

        GameControl.Instance.CheckAndPopAttendanceGift();
        GameControl.Instance.CheckAndPopAttendanceGift();

        Assert.Equal(bucks + 10, user.Bucks);
        Assert.Equal(1, anchor.transform.childCount);
        AttendanceGift panel = anchor.transform.GetChild(0).GetComponent<AttendanceGift>();
        Assert.Equal("+10", panel.rewardText.text);
        Assert.True(panel.freeAdBtn.interactable);

        // As if the last visit was yesterday.
        user.lastAttendanceDate = DateTime.Today.AddDays(-1).ToOADate();
        GameControl.Instance.CheckAndPopAttendanceGift();
        Assert.Equal(bucks + 20, user.Bucks);
        Assert.Equal(2, anchor.transform.childCount);

        panel.ButtonAct_AdRward();
        UnityHost.Run(2);

        Assert.Contains("U3dCallIOS|51|strNull|strNull", com.obritra.sdk.U3dPlugin.Calls);
        Assert.Equal(bucks + 30, user.Bucks);
        Assert.Equal("+20", panel.rewardText.text);
        Assert.False(panel.freeAdBtn.gameObject.activeSelf);
        Assert.True(File.Exists(UserFile()));
        Assert.Null(UnityHost.LastException);
    }

    [Fact]
    public void WebTimeSetsDayBoundaryAndLocalEstimateStandsWithoutAnswer()
    {
        int port = FreePort();
        WWW.Hosts.TryGetValue("nist.time.gov", out string oldHost);
        WWW.Hosts["nist.time.gov"] = "127.0.0.1:" + port;
        var listener = new HttpListener();
        try
        {
            // No answer: nothing listens on the port yet.
            LoadMainScene();
            StepUntil(() => NTPTime.Instance.isReady);
            DataClass data = DataClass.Instance;
            DateTime pdtClock = DateTime.Now - data.timeDiffToPDT;
            Assert.InRange((pdtClock - DateTime.UtcNow.AddHours(-7)).TotalSeconds, -2, 2);
            Assert.Equal(DateTime.UtcNow.AddHours(-7).Date.ToOADate(), data.userData.lastAttendanceDatePDT);

            // An answer three days ahead, at noon UTC-7: the offset and the stored day follow it.
            DateTime served = DateTime.UtcNow.Date.AddDays(3).AddHours(19);
            long micro = (served - new DateTime(1970, 1, 1)).Ticks / 10;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            listener.GetContextAsync().ContinueWith(t =>
            {
                byte[] body = Encoding.ASCII.GetBytes("<timestamp time=\"" + micro + "\" delay=\"1495\"/>");
                t.Result.Response.OutputStream.Write(body, 0, body.Length);
                t.Result.Response.Close();
            });
            data.UpdateDiffToPDTTime();
            StepUntil(() => NTPTime.Instance.isReady);

            pdtClock = DateTime.Now - data.timeDiffToPDT;
            Assert.InRange((pdtClock - served.AddHours(-7)).TotalSeconds, -2, 2);
            Assert.Equal(served.AddHours(-7).Date.ToOADate(), data.userData.lastAttendanceDatePDT);

            // An answer without a time: the wait ends and the offset stands.
            listener.GetContextAsync().ContinueWith(t =>
            {
                byte[] body = Encoding.ASCII.GetBytes("<timestamp/>");
                t.Result.Response.OutputStream.Write(body, 0, body.Length);
                t.Result.Response.Close();
            });
            TimeSpan diff = data.timeDiffToPDT;
            data.UpdateDiffToPDTTime();
            StepUntil(() => NTPTime.Instance.isReady);
            Assert.True(NTPTime.Instance.isReady);
            Assert.Equal(diff, data.timeDiffToPDT);
            Assert.Null(UnityHost.LastException);
        }
        finally
        {
            listener.Close();
            if (oldHost == null) WWW.Hosts.Remove("nist.time.gov");
            else WWW.Hosts["nist.time.gov"] = oldHost;
        }
    }

    /// <summary>Runs frames, giving the loopback request wall-clock time between them.</summary>
    static void StepUntil(Func<bool> done)
    {
        for (Stopwatch clock = Stopwatch.StartNew(); !done() && clock.ElapsedMilliseconds < 6000;)
        {
            Thread.Sleep(20);
            UnityHost.Step();
        }
    }
}
