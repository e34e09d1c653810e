using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RegistryAndUIKitTests : GameTest
{
    static GameObject Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    static void Click(GameObject button)
    {
        button.GetComponent<Button>().OnPointerClick(null);
    }

    // The registry hands out same-named objects in turn and starts, quits and kills them by name.
    [Fact]
    public void ProviderStartsQuitsAndKillsNamedObjectsInTurn()
    {
        GameObjectProvider gop = null;
        GameObject[] markers = new GameObject[3];
        GameObject popup = null, nested = null;
        UnityHost.Build(() =>
        {
            Transform anchor = new GameObject("MarkerAnchor").transform;
            for (int i = 0; i < 3; i++) markers[i] = Child(anchor, "Marker");
            nested = Child(markers[0].transform, "Nested");
            popup = new GameObject("Popup");
            popup.AddComponent<DCObject>();
            popup.SetActive(false);
            gop = new GameObject("GameObjectProvider").AddComponent<GameObjectProvider>();
            gop.grabAnchor = new[] { anchor };
            gop.preparedObjects = new[] { popup };
        });

        Assert.False(gop.gameObject.activeSelf);
        Assert.Equal(new[] { markers[0], markers[1], markers[2], markers[0] },
            new[] { gop.GetObject("Marker"), gop.GetObject("Marker"), gop.GetObject("Marker"), gop.GetObject("Marker") });
        Assert.Null(gop.GetObject("Nested"));

        gop.QuitObject("Marker");
        Assert.All(markers, m => Assert.False(m.activeSelf));
        Assert.Same(markers[0], gop.GetObjectNotActive("Marker"));
        gop.StartupObject("Marker");
        Assert.All(markers, m => Assert.True(m.activeSelf));
        // A killed marker stays registered; the inactive look-up passes over it.
        gop.QuitObject("Marker");
        gop.KillObject(markers[0]);
        UnityHost.Step();
        Assert.Same(markers[1], gop.GetObjectNotActive("Marker"));
        gop.StartupObject("Marker");

        gop.StartupObject("Popup");
        Assert.True(popup.activeSelf);
        gop.KillObject("Popup");
        Assert.True(popup != null);
        UnityHost.Step();
        Assert.True(popup == null);
        Assert.Null(UnityHost.LastException);
    }

    // A prefab, by name or by Resources path, is instanced under the object with the tag, pose local to it.
    [Fact]
    public void PrefabsLandUnderTheTaggedAnchor()
    {
        GameObject badge = UnityHost.Asset(() => new GameObject("Badge"));
        UnityHost.RegisterPrefab("ui/Toast", () =>
        {
            GameObject go = new GameObject("Toast");
            go.AddComponent<DCObject>();
            go.SetActive(false);
            return go;
        });
        GameObject anchor = null;
        UnityHost.Build(() =>
        {
            anchor = new GameObject("Canvas");
            anchor.tag = "UIAnchor";
            anchor.transform.position = new Vector3(100f, 50f, 0f);
            new GameObject("GameObjectProvider").AddComponent<GameObjectProvider>();
            new GameObject("PrefabProvider").AddComponent<PrefabProvider>().preparedPrefab = new[] { badge };
        });

        GameObject badgeInstance = PrefabProvider.Instance.InstancePrefab("Badge", new Vector3(10f, 0f, 0f), Quaternion.identity, null, "UIAnchor");
        GameObject toastInstance = GameObjectProvider.Instance.InstanceResource("ui/Toast", "hello", "UIAnchor");

        Assert.Equal("Badge(Clone)", badgeInstance.name);
        Assert.Same(anchor.transform, badgeInstance.transform.parent);
        Assert.Equal(new Vector3(110f, 50f, 0f), badgeInstance.transform.position);
        Assert.Same(anchor.transform, toastInstance.transform.parent);
        Assert.True(toastInstance.activeSelf);
        Assert.Null(PrefabProvider.Instance.InstancePrefab("Unknown", null, "UIAnchor"));

        // Filled again with the same prefab, by object or by Resources path, a point keeps its clone.
        Transform slot = new GameObject("Slot").transform;
        Transform first = slot.FillObject(badge);
        Assert.Same(first, slot.FillObject(badge, true));
        Transform toast = slot.FillObjectFromResource("ui/Toast", true);
        Assert.Same(toast, slot.FillObjectFromResource("ui/Toast", true));
        Assert.Null(UnityHost.LastException);
    }

    // A pooled sound plays, goes back to the "audio" pool when its clip ends, and the next pop reuses it.
    [Fact]
    public void PooledSoundReturnsToItsPoolAndIsReused()
    {
        LoadMainScene();
        UnityHost.Build(() =>
        {
            AudioProvider provider = new GameObject("AudioProvider").AddComponent<AudioProvider>();
            provider.audioData = new[] { new DCAudioData { name = "shot", clipPath = "sound/shot", volume = 0.6f } };
        });

        GameObject first = DCUtility.soundPopAtOriginPoolSpawn("shot");
        AudioSource src = first.GetComponent<AudioSource>();
        Assert.True(src.isPlaying);
        Assert.Equal("shot", src.clip.name);
        Assert.Equal(0.6f, src.volume);
        Assert.True(PathologicalGames.PoolManager.Pools["audio"].IsSpawned(first.transform));

        UnityHost.Run(35); // the placeholder clip lasts 1 s
        Assert.False(first.activeSelf);
        Assert.False(PathologicalGames.PoolManager.Pools["audio"].IsSpawned(first.transform));

        GameObject second = DCUtility.soundPopAtOriginPoolSpawn("shot");
        Assert.Same(first, second);
        Assert.True(second.activeSelf && src.isPlaying);
        Assert.Null(DCUtility.soundPopAtOrigin("unknown"));
        Assert.Null(UnityHost.LastException);
    }

    // Named resources load once through the cache until their tag set is unloaded; sprites by name.
    [Fact]
    public void ResourcesLoadOnceByNameAndSpritesIgnorePath()
    {
        Sprite star = Resources.Load<Sprite>("ui/icons/star");
        UnityHost.Build(() =>
        {
            DCResourceProvider rp = new GameObject("ResourceProvider").AddComponent<DCResourceProvider>();
            rp.isPrimary = true;
            rp.resourcesList.Add(new DCResourceProvider.ResourceEntity { name = "medal", path = "ui/medal", type = DCResourceProvider.ResourceType.Sprite, tag = "result" });
            new GameObject("SpriteProvider").AddComponent<SpriteProvider>().preparedSprite = new[] { star };
        });

        Sprite medal = DCResourceProvider.Load<Sprite>("medal");
        Assert.Equal("medal", medal.name);
        Assert.Same(medal, DCResourceProvider.Load("medal"));
        DCResourceProvider.UnloadTagSet("result");
        Assert.NotSame(medal, DCResourceProvider.Load<Sprite>("medal"));
        Assert.Null(DCResourceProvider.Load<Sprite>("unknown"));

        Assert.Same(star, SpriteProvider.Instance.GetSpriteIgnorePath("ui/icons/star"));
        Assert.Null(SpriteProvider.Instance.GetSprite("moon"));
        Assert.Null(UnityHost.LastException);
    }

    // Clicks reach their targets: a message through the registry, a tab, an FSM event, and a close
    // that waits for the panel's exit animation.
    [Fact]
    public void ButtonClicksReachTheirTargets()
    {
        GameObject panel = null, msgBtn = null, tabBtn = null, eventBtn = null, closeBtn = null;
        GameObject[] tabs = new GameObject[3];
        PlayMakerFSM fsm = null;
        UnityHost.Build(() =>
        {
            panel = new GameObject("ShopPanel");
            panel.AddComponent<Animator>();
            panel.AddComponent<DCAnimateClose>();
            GameObject tabRoot = Child(panel.transform, "Tabs");
            DCTabSelect tab = tabRoot.AddComponent<DCTabSelect>();
            for (int i = 0; i < 3; i++) tabs[i] = Child(tabRoot.transform, "Tab" + i);
            tab.tabs = tabs;
            tab.startType = DCTab.StartType.InitWithAwake;

            msgBtn = Child(panel.transform, "AllTabs");
            msgBtn.AddComponent<Button>();
            DCButtonToMessage toMessage = msgBtn.AddComponent<DCButtonToMessage>();
            toMessage.targetObjectName = "Tabs";
            toMessage.message = "TabAllActive";
            tabBtn = Child(panel.transform, "Tab2Button");
            tabBtn.AddComponent<Button>();
            DCButtonToTabSelect toTab = tabBtn.AddComponent<DCButtonToTabSelect>();
            toTab.tabSelect = tab;
            toTab.selectNum = 2;
            eventBtn = Child(panel.transform, "Buy");
            eventBtn.AddComponent<Button>();
            DCButtonToEvent toEvent = eventBtn.AddComponent<DCButtonToEvent>();
            toEvent.fsmObjName = "GameControl";
            toEvent.eventName = "BUY";
            closeBtn = Child(panel.transform, "Close");
            closeBtn.AddComponent<Button>();
            closeBtn.AddComponent<DCButtonToClose>().parentObj = panel;

            fsm = new GameObject("GameControl").AddComponent<PlayMakerFSM>();
            GameObjectProvider gop = new GameObject("GameObjectProvider").AddComponent<GameObjectProvider>();
            gop.preparedObjects = new[] { tabRoot };
            gop.preparedFSM = new[] { fsm };
        });
        UnityHost.Step();
        Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(tabs, t => t.activeSelf));

        Click(msgBtn);
        Assert.All(tabs, t => Assert.True(t.activeSelf));
        Click(tabBtn);
        Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(tabs, t => t.activeSelf));
        Click(eventBtn);
        Assert.Equal(new[] { "BUY" }, fsm.SentEvents);

        Click(closeBtn);
        Assert.True(panel.activeSelf);
        UnityHost.Step(); // the close waits for the frame's end, then the exit animation starts
        Assert.Contains(Animator.StringToHash("exitTrigger"), panel.GetComponent<Animator>().triggers);
        Assert.True(panel.activeSelf);
        panel.SendMessage("ActionEnd"); // the exit clip's animation event
        Assert.False(panel.activeSelf);
        Assert.Null(UnityHost.LastException);
    }

    // A number label counts from its old value to the new one over frames and shows the end effect.
    [Fact]
    public void NumberCountsUpToItsNewValueOverFrames()
    {
        DCNumberCounting counter = null;
        GameObject endEffect = null;
        UnityHost.Build(() =>
        {
            GameObject label = new GameObject("CoinLabel");
            label.AddComponent<Text>();
            counter = label.AddComponent<DCNumberCounting>();
            endEffect = Child(label.transform, "Sparkle");
            counter.endEffectbject = endEffect;
            counter.formatString = "{0:N0}";
        });
        UnityHost.Step();
        Text text = counter.GetComponent<Text>();

        counter.Val = 1000;
        Assert.Equal("1,000", text.text);
        counter.Val = 3000;
        UnityHost.Run(8);
        long mid = long.Parse(text.text.Replace(",", ""));
        Assert.InRange(mid, 1001, 2999);
        Assert.False(endEffect.activeSelf);

        UnityHost.Run(20); // 20 steps over 0.5 s
        Assert.Equal("3,000", text.text);
        Assert.True(endEffect.activeSelf);
        Assert.Empty(counter.GetComponents<DCAnimation>());

        // The short overload, as the sound fades call it, counts in scaled time: a pause holds it.
        long faded = -1;
        Time.timeScale = 0f;
        DCAnimation.AddCountAnim(endEffect, 0, 100, 5, 0.5f, v => faded = v, null);
        UnityHost.Run(30);
        Assert.Equal(-1, faded);
        Time.timeScale = 1f;
        UnityHost.Run(30);
        Assert.Equal(100, faded);
        Assert.Null(UnityHost.LastException);
    }

    // A gauge eases to its new value and settles on it; percent and circle gauges show theirs.
    [Fact]
    public void GaugesReachTheirEndAndShowTheirValue()
    {
        DCGaugeLerpAnim gauge = null;
        PercentText percent = null;
        SpriteCircleGauge circle = null;
        UnityHost.Build(() =>
        {
            GameObject bar = new GameObject("ExpGauge");
            bar.AddComponent<Image>();
            gauge = bar.AddComponent<DCGaugeLerpAnim>();
            percent = new GameObject("ExpPercent").AddComponent<PercentText>();
            percent.percentText = percent.gameObject.AddComponent<Text>();
            percent.lowTextSize = 20;
            GameObject ring = new GameObject("AimRing");
            SpriteRenderer sr = ring.AddComponent<SpriteRenderer>();
            sr.sharedMaterial = new Material((Shader)null);
            circle = ring.AddComponent<SpriteCircleGauge>();
            circle.circleGaugeRanderer = sr;
        });
        Image image = gauge.GetComponent<Image>();

        gauge.Val = 0.2f;
        Assert.Equal(0.2f, image.fillAmount);
        gauge.Val = 0.8f;
        UnityHost.Run(30);
        Assert.InRange(image.fillAmount, 0.21f, 0.79f);
        UnityHost.Run(300);
        Assert.Equal(0.8f, image.fillAmount);

        percent.Val = 0.1234f;
        Assert.Equal("12.<size=20>3%</size>", percent.percentText.text);
        percent.Val = 0.4996f;
        Assert.Equal("50<size=20>%</size>", percent.percentText.text);

        // A full ring at colorAmt 1 shows the end colour; later values follow.
        Assert.Equal(1f, circle.circleGaugeRanderer.material.GetFloat("_Fill"));
        Assert.Equal(circle.colorEnd, circle.circleGaugeRanderer.color);
        circle.fillAmt = 0.25f;
        circle.colorAmt = 0f;
        UnityHost.Step();
        Assert.Equal(0.25f, circle.circleGaugeRanderer.material.GetFloat("_Fill"));
        Assert.Equal(circle.colorStart, circle.circleGaugeRanderer.color);

        // A material flash ends on the renderer's own material, though its curve still reads 1 after the duration.
        MeshRenderer flashed = null;
        DCMatChangeAnimation flash = null;
        UnityHost.Build(() =>
        {
            flashed = new GameObject("TargetFlash").AddComponent<MeshRenderer>();
            flashed.sharedMaterial = new Material((Shader)null);
            flash = flashed.gameObject.AddComponent<DCMatChangeAnimation>();
            flash.renderObject = new Renderer[] { flashed };
            flash.changeMat = new[] { new Material((Shader)null) };
            flash.animatCurve = AnimationCurve.Linear(0f, 1f, 1f, 1f);
            flash.duration = 0.5f;
        });
        Material own = flashed.material;
        flash.MatChangeAnimStart();
        UnityHost.Step();
        Assert.Same(flash.changeMat[0], flashed.material);
        UnityHost.Run(20);
        Assert.Same(own, flashed.material);

        // A hovering badge moves about its placed spot, up and down only.
        RectTransform badge = null;
        UnityHost.Build(() =>
        {
            badge = (RectTransform)new GameObject("HoverBadge", typeof(RectTransform)).transform;
            badge.localPosition = new Vector3(40f, 20f, -5f);
            badge.gameObject.AddComponent<DCHoverMoveRect>();
        });
        UnityHost.Run(30);
        Assert.Equal(40f, badge.localPosition.x, 3);
        Assert.Equal(-5f, badge.localPosition.z, 3);
        Assert.NotEqual(20f, badge.localPosition.y);
        Assert.Null(UnityHost.LastException);
    }
}
