using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsAndDialogTests : GameTest
{
    static Text NewText(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    /// <summary>Adds a component to an inactive object, so the test can set its fields before Awake/OnEnable.</summary>
    static T Inactive<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    // The option screen's toggles and slider and the flag choice are saved when their screens close,
    // tell OnSettingChange, and come back after a restart.
    [Fact]
    public void OptionsAndFlagSurviveRestartThroughPlayerPrefs()
    {
        LoadMainScene();
        var changes = new List<string>();
        SettingData.Instance.OnSettingChange.OnAction += changes.Add;

        OptionUI option = Inactive<OptionUI>("option");
        option.sensitiveText = NewText("sensitiveText");
        option.soundStateMark = new GameObject("soundOn");
        option.musicStateMark = new GameObject("musicOn");
        option.sensitiveSlider = new GameObject("sensitiveSlider").AddComponent<Slider>();
        option.sensitiveSlider.minValue = 0.5f;
        option.sensitiveSlider.maxValue = 2f;
        option.sensitiveSlider.onValueChanged.AddListener(v => option.OnSensitiveChange());
        option.gameObject.SetActive(true);
        option.ButtonAct_Effect();
        option.ButtonAct_Music();
        option.sensitiveSlider.value = 1.5f;
        option.gameObject.SetActive(false);

        Assert.False(option.soundStateMark.activeSelf);
        Assert.False(option.musicStateMark.activeSelf);
        Assert.Equal("Sensitivity <color=yellow>(1.5)</color>", option.sensitiveText.text);
        Assert.Equal(0f, GameObject.Find("MusicManager").GetComponent<AudioSource>().volume);

        FlagSelectUI flags = Inactive<FlagSelectUI>("flagSelect");
        flags.scrollAnchor = new GameObject("scroll").transform;
        flags.flagSelect = new FlagSelectSlot[3];
        for (int i = 0; i < 3; i++)
        {
            FlagSelectSlot slot = flags.flagSelect[i] = new GameObject("slot" + i).AddComponent<FlagSelectSlot>();
            slot.selectBg = new GameObject("selectBg");
            slot.flagImage = new GameObject("flag").AddComponent<Image>();
            slot.flagText = NewText("code");
        }
        flags.gameObject.SetActive(true);
        Assert.True(flags.flagSelect[0].selectBg.activeSelf);
        flags.flagSelect[2].ButtonAct_select();
        Assert.False(flags.flagSelect[0].selectBg.activeSelf);
        Assert.True(flags.flagSelect[2].selectBg.activeSelf);
        Assert.Equal("AND", flags.flagSelect[2].flagText.text);
        flags.gameObject.SetActive(false);

        Assert.Equal(new[] { "effect", "flagCode" }, changes);
        Assert.Null(UnityHost.LastException);

        // Restart: the player quits, a new run loads scene 1 from the same data folder.
        UnityHost.Quit();
        UnityHost.Reset();
        GameScenes.Register();
        LoadMainScene();

        SettingData setting = SettingData.Instance;
        Assert.Equal(0f, setting.effectVolume);
        Assert.Equal(0f, setting.musicVolume);
        Assert.Equal(1.5f, setting.sensitive);
        Assert.Equal("and", setting.nationFlagCode);
        Assert.Equal(0f, GameObject.Find("MusicManager").GetComponent<AudioSource>().volume);
    }

    // Labels made in English change to the saved language when the app-start localizer sets it.
    [Fact]
    public void LabelsFollowTheLanguageSetAtAppStart()
    {
        // The shipped data with a table that has a Korean column.
        string shipped = Resources.root;
        Resources.root = Path.Combine(dataPath, "Resources");
        foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(Resources.root, Path.GetRelativePath(shipped, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        File.WriteAllText(Path.Combine(Resources.root, "Localization.csv"),
            "KEY,english,korean\nqualify,Qualify,예선\nstage,Stage,스테이지\nstageNum,Stage {0},{0} 스테이지\n");
        Localization.Reload();
        try
        {
            LoadMainScene();
            Text plain = NewText("plain");
            plain.gameObject.AddComponent<UILocalize>().key = "qualify";
            Text format = NewText("format");
            DCLocalizeFormat formatter = format.gameObject.AddComponent<DCLocalizeFormat>();
            formatter.key = "stage";
            formatter.formatString = "<b>{0}</b>";
            Text inverse = NewText("inverse");
            DCLocalizeFormatInverse inverser = inverse.gameObject.AddComponent<DCLocalizeFormatInverse>();
            inverser.key = "stageNum";
            inverser.argString = "3";
            Text link = NewText("link");
            DCLocalizeLink linker = link.gameObject.AddComponent<DCLocalizeLink>();
            linker.key = new[] { "qualify", "stage" };
            linker.linkString = " / ";
            MeshFilter sign = Inactive<MeshFilter>("sign");
            sign.mesh = new Mesh { name = "sign-en" };
            DCMeshReplace meshReplace = sign.gameObject.AddComponent<DCMeshReplace>();
            meshReplace.lanMesh = new[] { new DCMeshReplace.LangMeshPair { lanCode = "korean", mesh = new Mesh { name = "sign-ko" } } };
            sign.gameObject.SetActive(true);
            UnityHost.Step();

            Assert.Equal("english", Localization.language);
            Assert.Equal(new[] { "Qualify", "<b>Stage</b>", "Stage 3", "Qualify / Stage", "sign-en" },
                new[] { plain.text, format.text, inverse.text, link.text, sign.mesh.name });

            // The saved language wins over the device's when the next app-start localizer is enabled.
            PlayerPrefs.SetString("language", "korean");
            Text title = NewText("title");
            title.gameObject.SetActive(false);
            title.gameObject.AddComponent<DCLocalizeOnAppStart>().key = "stage";
            title.gameObject.SetActive(true);
            UnityHost.Step();

            Assert.Equal("korean", Localization.language);
            Assert.Equal(new[] { "예선", "<b>스테이지</b>", "3 스테이지", "예선 / 스테이지", "sign-ko", "스테이지" },
                new[] { plain.text, format.text, inverse.text, link.text, sign.mesh.name, title.text });

            // A label's own Korean option sets only the line spacing; with no Korean app data it keeps its font.
            Text spaced = Inactive<Text>("spaced");
            spaced.font = new Font { name = "latin" };
            spaced.gameObject.AddComponent<DCFontReplace>().opt = new[] { new LocalData { localCode = "korean", defaultLineSpacing = 1.5f } };
            spaced.gameObject.SetActive(true);
            Assert.Equal(new object[] { "latin", 1.5f }, new object[] { spaced.font.name, spaced.lineSpacing });
            Assert.Null(UnityHost.LastException);
        }
        finally
        {
            Resources.root = shipped;
            Localization.Reload();
        }
    }

    static GameObject UnderAnchor(Transform anchor, string name, string tag, bool active)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.SetParent(anchor, false);
        go.SetActive(active);
        return go;
    }

    // The back key reaches the topmost tagged panel; the pause screen and a popup over it pause
    // in turn, and closing both gives back the time scale the match ran at.
    [Fact]
    public void BackKeyPausesAndNestedPausesRestoreTimeScale()
    {
        LoadMainScene();
        SubGameControl sub = Inactive<SubGameControl>("SubGameControl");
        sub.fsm = sub.gameObject.AddComponent<PlayMakerFSM>();
        sub.fsm.SetState("aim");
        sub.gameObject.SetActive(true);

        Transform anchor = new GameObject("UIAnchor").transform;
        UnderAnchor(anchor, "mainBase", "UIBase", true);
        GameObject pause = UnderAnchor(anchor, "gamePause", "UIDontBack", false);
        pause.AddComponent<PauseUI>();
        GamePauseUI pauseInfo = pause.AddComponent<GamePauseUI>();
        DCTabSelect infoTab = Inactive<DCTabSelect>("pauseInfoTab");
        infoTab.tabs = new[] { new GameObject("qualifyInfo"), new GameObject("bonusInfo"), new GameObject("finalInfo"), new GameObject("vsInfo") };
        infoTab.gameObject.SetActive(true);
        pauseInfo.pauseInfoTab = infoTab;
        GameObjectProvider.Instance.InsertObject(pause);
        GameObject option = UnderAnchor(anchor, "option", "UIOverlap", false);
        option.AddComponent<PauseUI>();
        GameControl control = GameControl.Instance;

        // On the menu base the back key opens the pause screen (outside the title scene).
        Time.timeScale = 0.5f;
        control.SendMessage("BackEventProc", anchor);
        Assert.True(pause.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        pause.SetActive(false);
        Assert.Equal(0.5f, Time.timeScale);

        // In a match the bottom bar takes the back key and toggles the pause screen.
        BottomInGameUI bottom = Inactive<BottomInGameUI>("bottomInGame");
        bottom.gameObject.tag = "UIDontBack";
        bottom.transform.SetParent(anchor, false);
        bottom.stageNumText = NewText("stageNum");
        bottom.missionSlotAnchor = new GameObject("missions");
        bottom.rewardCostAnchor = new GameObject("reward");
        bottom.gameObject.SetActive(true);
        Assert.Equal("Qualify 1-1", bottom.stageNumText.text);

        control.SendMessage("BackEventProc", anchor);
        Assert.True(pause.activeSelf);
        Assert.Equal("qualifyInfo", infoTab.GetCurrentTabObject().name);
        Assert.True(control.exitMenuIsPop);
        option.SetActive(true);
        Assert.Equal(2, GameControl.pauseDepth);
        option.SetActive(false);
        Assert.Equal(0f, Time.timeScale);
        control.SendMessage("BackEventProc", anchor);
        Assert.False(pause.activeSelf);
        Assert.Equal(0, GameControl.pauseDepth);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.False(control.exitMenuIsPop);

        // Back from the app switcher reopens the pause screen; a result screen never pauses.
        UnityHost.Pause(true);
        UnityHost.Pause(false);
        Assert.True(pause.activeSelf);
        pause.SetActive(false);
        sub.fsm.SetState("qualifyResult");
        control.SendMessage("BackEventProc", anchor);
        Assert.False(pause.activeSelf);
        Assert.Null(UnityHost.LastException);
    }

    // A dialog hands its handler the button number (the back key presses 1); toasts wait in a queue of
    // at most four, show one at a time for 2 s, a delayed one joins later, and the last one goes.
    [Fact]
    public void DialogHandlerGetsButtonNumberAndToastsQueueAndExpire()
    {
        LoadMainScene();
        Object.DestroyImmediate(PrefabProvider.Instance.gameObject);
        PrefabProvider prefabs = Inactive<PrefabProvider>("PrefabProvider");
        prefabs.preparedPrefab = new[] { UnityHost.Asset(() =>
        {
            GameObject go = new GameObject("dlg");
            go.tag = "UIInstance";
            Dialogue dlg = go.AddComponent<Dialogue>();
            dlg.messageText = go.AddComponent<Text>();
            dlg.yesBtn = new GameObject("yes");
            dlg.noBtn = new GameObject("no");
            dlg.yesText = dlg.yesBtn.AddComponent<Text>();
            dlg.iconImage = new GameObject("icon").AddComponent<Image>();
            foreach (GameObject part in new[] { dlg.yesBtn, dlg.noBtn, dlg.iconImage.gameObject }) part.transform.SetParent(go.transform, false);
            return go;
        }) };
        prefabs.gameObject.SetActive(true);
        Transform over = new GameObject("UIAnchorOver") { tag = "UIAnchorOver" }.transform;

        // Back from the app switcher in a versus match: the no-connection dialog; back on it picks 1, which exits.
        new GameObject("SubGameControl").AddComponent<SubGameControl>();
        DataClass.Instance.gameData.gameType = GameData.GameType.vsGame;
        UnityHost.Pause(false);
        Dialogue shown = over.GetComponentInChildren<Dialogue>();
        Assert.Equal("No network connection", shown.messageText.text);
        Assert.Equal("OK", shown.yesText.text);
        Assert.False(shown.noBtn.activeSelf);
        GameControl.Instance.SendMessage("BackEventProc", over);
        UnityHost.Step();
        Assert.Equal(new[] { "EXIT_GAME" }, GameControl.Instance.fsm.SentEvents);
        Assert.Equal(0, over.childCount);

        ToasterMessage toaster = Inactive<ToasterMessage>("toaster");
        toaster.storeAnchor = new GameObject("store").transform;
        toaster.displayAnchor = new GameObject("display").transform;
        toaster.anim = toaster.gameObject.AddComponent<Animator>();
        toaster.simpleMsgObj = UnityHost.Asset(() =>
        {
            GameObject go = new GameObject("msg");
            go.AddComponent<MsgSimpleText>().msgText = go.AddComponent<Text>();
            return go;
        });
        toaster.imgMsgObj = UnityHost.Asset(() =>
        {
            GameObject go = new GameObject("imgMsg");
            ImgMsgText msg = go.AddComponent<ImgMsgText>();
            msg.msgText = go.AddComponent<Text>();
            msg.msgImage = new GameObject("img").AddComponent<Image>();
            msg.msgImage.transform.SetParent(go.transform, false);
            return go;
        });
        toaster.gameObject.SetActive(true);
        for (int i = 1; i <= 5; i++) toaster.SetSimpleMessage("m" + i);
        toaster.SetImageMessage(new Sprite { name = "star" }, "star msg", 1f, true);

        var shownToasts = new List<string>();
        for (int frame = 0; frame < 60 * 6; frame++)
        {
            UnityHost.Step();
            string text = toaster.displayAnchor.childCount == 0 ? "-" : toaster.displayAnchor.GetChild(0).GetComponent<MsgSimpleText>().msgText.text;
            if (shownToasts.Count == 0 || shownToasts[shownToasts.Count - 1] != text) shownToasts.Add(text);
            if (text == "star msg") Assert.Equal("star", toaster.displayAnchor.GetChild(0).GetComponent<ImgMsgText>().msgImage.sprite.name);
        }
        Assert.Equal(new[] { "-", "m2", "m3", "m4", "m5", "star msg", "-" }, shownToasts);
        Assert.Null(UnityHost.LastException);
    }

    // Exit branch: in the title scene the back key on the base panel asks before leaving; "no" keeps
    // the app, "yes" saves and quits a second later.
    [Fact]
    public void ExitDialogYesSavesAndQuits()
    {
        LoadMainScene();
        // The title scene (named as the game checks it) comes in; the game's singletons stay loaded.
        UnityEngine.SceneManagement.SceneManager.LoadScene("title");
        UnityHost.Step();
        UnderAnchor(new GameObject("UIAnchor") { tag = "UIAnchor" }.transform, "titleBase", "UIBase", true);
        Object.DestroyImmediate(PrefabProvider.Instance.gameObject);
        PrefabProvider prefabs = Inactive<PrefabProvider>("PrefabProvider");
        prefabs.preparedPrefab = new[] { UnityHost.Asset(() =>
        {
            GameObject go = new GameObject("pause");
            go.AddComponent<DlgButtonUI>();
            go.AddComponent<PauseUI>();
            return go;
        }) };
        prefabs.gameObject.SetActive(true);
        Transform anchor = GameObject.FindGameObjectWithTag("UIAnchor").transform;
        GameControl control = GameControl.Instance;

        control.SendMessage("BackEventProc", anchor);
        control.SendMessage("BackEventProc", anchor);
        Assert.Equal(2, anchor.childCount);
        Assert.Equal(0f, Time.timeScale);
        anchor.GetComponentInChildren<DlgButtonUI>().ButtonActSelect(1);
        UnityHost.Run(2);
        Assert.Equal(1, anchor.childCount);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(control.exitMenuIsPop);

        DataClass.Instance.userData.Bucks = 1234;
        control.SendMessage("BackEventProc", anchor);
        anchor.GetComponentInChildren<DlgButtonUI>().ButtonActSelect(0);
        UnityHost.Run(25);
        Assert.False(UnityHost.QuitRequested);
        UnityHost.Run(10);
        Assert.True(UnityHost.QuitRequested);
        Assert.Null(UnityHost.LastException);

        UnityHost.Quit();
        UnityHost.Reset();
        GameScenes.Register();
        LoadMainScene();
        Assert.Equal(1234, DataClass.Instance.userData.Bucks);
    }
}
