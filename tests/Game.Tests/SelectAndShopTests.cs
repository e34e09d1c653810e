using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Season and stage select, pre-match info, shop and boosts, run from their buttons.</summary>
public class SelectAndShopTests : GameTest
{
    [Fact]
    public void SeasonSelectStartsPlayableSeasonAndUnlocksNextForCoin()
    {
        BootWith(() =>
        {
            SeasonStatic next = new GameObject("airgunSeason02").AddComponent<SeasonStatic>();
            next.gameMode = DCGameMode.AirGun;
            next.unlockCost = new DCCost(DCCostType.coin, 1000);
            Prefabs(Dialog<DlgUnlockSeason>("dlg-unlockSeason"));
        });
        UserData user = DataClass.Instance.userData;
        user.Coin = 1500;
        DataClass.Instance.SelectGameMode((int)DCGameMode.AirGun);
        SeasonSlotUI[] slots = null;
        UnityHost.Build(() =>
        {
            slots = new[] { SeasonSlot(), SeasonSlot() };
            SeasonSelectUI screen = UI<SeasonSelectUI>("seasonSelect");
            screen.gameMode = DCGameMode.AirGun;
            screen.totalScoreText = UI<Text>("total");
            screen.totalMedalScore = UI<Text>("medal");
            screen.seasonSlot = slots;
        });
        Assert.Equal(new[] { 1, 0 }, slots.Select(s => s.infoTab.GetCurrentTab()));   // play, unlock offer

        slots[0].ButtonAct_SelectSingle();
        Assert.Equal("SELECT_SEASON_SINGLE", GameControl.Instance.fsm.SentEvents.Last());
        Assert.Equal(0, DataClass.Instance.gameData.selectedSeason);

        slots[1].ButtonAct_SelectSingle();   // locked: the paid unlock dialog instead of a game
        DlgUnlockSeason dlg = Object.FindObjectOfType<DlgUnlockSeason>();
        Assert.Equal("1000", dlg.costControl.amountText.text);
        Assert.Equal("Season 2", dlg.titleText.text);
        Assert.Single(GameControl.Instance.fsm.SentEvents);
        dlg.ButtonActSelect(0);

        Assert.Equal(500, user.Coin);
        Assert.Equal(2, user.airgunSeason.Count);
        Assert.True(user.airgunSeason[1].isPlayable);
        Assert.Equal(1, slots[1].infoTab.GetCurrentTab());
        slots[1].ButtonAct_SelectVS();
        Assert.Equal("SELECT_SEASON_VS", GameControl.Instance.fsm.SentEvents.Last());
        Assert.Equal(1, DataClass.Instance.gameData.selectedSeason);
        Assert.Equal(GameData.GameType.vsGame, DataClass.Instance.gameData.gameType);
        Assert.Null(UnityHost.LastException);
    }

    [Fact]
    public void StageSelectPagesMatchesAndSelectedStageFillsPreMatchInfo()
    {
        // A season of ten matches: a final star gate for each.
        BootWith(() => { });
        UserData user = DataClass.Instance.userData;
        var stages = user.airgunSeason[0].stageList;
        stages[0].missionClearFlag = new System.Collections.Generic.List<bool> { true, true, false };
        stages.Add(new StageData(DCGameMode.AirGun, 1, true));
        DataClass.Instance.SelectGameMode((int)DCGameMode.AirGun);
        StageSlotUI[] slots = null;
        StageSelectUI screen = null;
        UnityHost.Build(() =>
        {
            slots = Enumerable.Range(0, 10).Select(StageSlot).ToArray();
            screen = UI<StageSelectUI>("stageSelect");
            screen.gameMode = DCGameMode.AirGun;
            screen.stageSlot = slots;
            screen.matchNumText = UI<Text>("match");
            screen.prevButton = UI<Button>("prev");
            screen.nextButton = UI<Button>("next");
        });
        var first = (StageQualifySlotUI)slots[0];
        Assert.Equal("Stage 1", screen.matchNumText.text);
        Assert.False(screen.prevButton.interactable);
        Assert.Equal("1", first.stageNumText.text);
        Assert.Equal(new[] { true, true, false }, first.missionStarObj.Select(o => o.activeSelf));
        Assert.Equal(new[] { 1, 1, 0 }, slots.Take(3).Select(s => ((StageQualifySlotUI)s).infoTab.GetCurrentTab()));
        Assert.Equal("2<size=36>/20</size>", ((StageFinalSlotUI)slots[9]).starGatherText.text);

        screen.ButtonAct_Next();
        Assert.Equal("Stage 2", screen.matchNumText.text);
        screen.ButtonAct_Prev();
        screen.ButtonAct_Prev();   // already on the first match
        Assert.Equal("Stage 1", screen.matchNumText.text);

        slots[1].ButtonAct_Select();
        Assert.Equal("SELECT_STAGE", GameControl.Instance.fsm.SentEvents.Last());
        Assert.Same(stages[1], DataClass.Instance.gameData.currentStageData);
        Assert.Equal(1, user.GetRecentStageNum());

        StartInfoUI info = null;
        MissionInfoUI missions = null;
        UnityHost.Build(() =>
        {
            info = UI<StartInfoUI>("startInfo");
            info.titleText = UI<Text>("title", info.transform);
            info.stageNumText = UI<Text>("stage", info.transform);
            info.targetScoreText = UI<Text>("target", info.transform);
            info.rewardNumText = UI<Text>("reward", info.transform);
            info.gameModeImage = UI<Image>("mode", info.transform);
            missions = UI<MissionInfoUI>("missionInfo");
            missions.missionText = new[] { UI<Text>("m0"), UI<Text>("m1"), UI<Text>("m2") };
        });
        Assert.Equal("Air Rifle", info.titleText.text);
        Assert.Equal("Qualify 1-2", info.stageNumText.text);
        Assert.Equal("Target Score  <size=60>45</size>", info.targetScoreText.text);
        Assert.Equal("100", info.rewardNumText.text);
        Assert.Equal("Hit the bullseye 1 times", missions.missionText[0].text);
        Assert.Equal("Finish with exactly 60 points", missions.missionText[2].text);
        Assert.Null(UnityHost.LastException);
    }

    [Fact]
    public void ShopBuysForCostAndEquippingChangesTheOutfit()
    {
        BootWith(ShopDesign);
        UserData user = DataClass.Instance.userData;
        user.Coin = 600;
        ShopUI shop = Shop();
        Assert.Equal("Air Rifle", shop.itemNameText.text);
        Assert.Equal(2, shop.btnTab.GetCurrentTab());   // equipped

        shop.ButtonAct_Next();
        Assert.Equal(0, shop.btnTab.GetCurrentTab());   // for sale
        Assert.Equal("500", shop.cost.amountText.text);
        Assert.Equal("+20%", shop.optionUI.optionValueText.text);
        shop.ButtonAct_BuyItem();
        Assert.Equal(100, user.Coin);
        Assert.Contains("aGun02", user.purchasedItemList);
        Assert.Equal("aGun02", user.GetEquippedItemOf(DCItemType.Airgun));
        Assert.Equal(2, shop.btnTab.GetCurrentTab());

        AirgunCharOutfit outfit = null;
        UnityHost.Build(() =>
        {
            outfit = UI<AirgunCharOutfit>("outfit");
            outfit.gunBodyPoint = new GameObject("gunBody").transform;
            outfit.scopePoint = new GameObject("scope").transform;
            outfit.gloveTab = Tabs(2, outfit.transform);
            outfit.gloveRenderer = new GameObject("glove").AddComponent<Renderer>();
        });
        Assert.Equal("gun-aGun02(Clone)", outfit.gunBodyPoint.GetChild(0).name);

        shop.ButtonAct_Prev();
        Assert.Equal(1, shop.btnTab.GetCurrentTab());   // owned, not equipped
        shop.ButtonAct_EquipItem();
        Assert.Equal("aGun01", user.GetEquippedItemOf(DCItemType.Airgun));
        outfit.UpdateOutfit();
        UnityHost.Step();
        Assert.Equal("gun-aGun01(Clone)", outfit.gunBodyPoint.GetChild(0).name);
        Assert.Equal(1, outfit.gunBodyPoint.childCount);
        Assert.Null(UnityHost.LastException);
    }

    [Fact]
    public void ShopRefusesBelowLicenceAndWithoutCredit()
    {
        BootWith(ShopDesign);
        UserData user = DataClass.Instance.userData;
        user.Coin = 600;
        ShopUI shop = Shop();
        shop.ButtonAct_Next();
        shop.ButtonAct_Next();   // aGun03 needs licence 2 (shown one-based)
        Assert.True(shop.licenseLockObj.activeSelf);
        Assert.Equal("License 3 required", shop.licenseLockNumStringText.text);

        shop.ButtonAct_BuyItem();
        UnityHost.Run(20);
        Assert.Equal("License 3 required", ToasterMessage.Instance.displayAnchor.GetComponentInChildren<MsgSimpleText>().msgText.text);
        Assert.Equal(600, user.Coin);

        user.License = 2;
        shop.ButtonAct_BuyItem();
        Assert.Equal("Not enough coins", Object.FindObjectOfType<Dialogue>().messageText.text);
        Assert.Equal(600, user.Coin);
        Assert.DoesNotContain("aGun03", user.purchasedItemList);
        Assert.Null(UnityHost.LastException);
    }

    [Fact]
    public void BoostLevelsUpForItsCostFromShopRowAndInGameDialog()
    {
        BootWith(() =>
        {
            new GameObject("SpriteProvider").AddComponent<SpriteProvider>().preparedSprite = new[] { Resources.Load<Sprite>("coin") };
            Prefabs(UnityHost.Asset(() =>
            {
                DialogueBoost dlg = UI<DialogueBoost>("dlgBoost");
                dlg.currentEffectText = UI<Text>("current", dlg.transform);
                dlg.nextEffectText = UI<Text>("next", dlg.transform);
                dlg.arrowObj = new GameObject("arrow");
                dlg.iconImage = UI<Image>("icon", dlg.transform);
                dlg.effectDescText = UI<Text>("desc", dlg.transform);
                dlg.upgradeCost = Cost(dlg.transform);
                dlg.freeBtn = UI<Button>("free", dlg.transform);
                return dlg.gameObject;
            }));
        });
        UserData user = DataClass.Instance.userData;
        GameData game = DataClass.Instance.gameData;
        user.Coin = 500;
        DataClass.Instance.SelectGameMode((int)DCGameMode.AirGun);
        BoostUI row = null;
        BoostInGameUI inGame = null;
        BoostBadgeUI badge = null;
        UnityHost.Build(() =>
        {
            row = UI<BoostUI>("boostRow");
            row.boostId = "zoom";
            row.upgradeMarkObj = new[] { UI<Image>("mark0", row.transform), UI<Image>("mark1", row.transform) };
            row.cost = Cost(row.transform);
            row.cost.costType = UI<Image>("costType", row.cost.transform);
            row.nextLevelEffectText = UI<Text>("effect", row.transform);
            inGame = UI<BoostInGameUI>("boostInGame");
            inGame.boostName = "zoom";
            inGame.effectText = UI<Text>("effect", inGame.transform);
            inGame.btnObj = new GameObject("btn");
            inGame.boostOkObject = new GameObject("ok");
            badge = UI<BoostBadgeUI>("badges");
            badge.boostId = new[] { "zoom", "slow" };
            badge.boostPoint = new[] { new GameObject("p0").transform, new GameObject("p1").transform };
            badge.boostAnchor = new[] { new GameObject("zoomBadge"), new GameObject("slowBadge") };
            badge.boostNumText = new[] { UI<Text>("zoomNum"), UI<Text>("slowNum") };
        });
        Assert.Equal("100", row.cost.amountText.text);
        Assert.Equal("+10%", inGame.effectText.text);
        Assert.Equal(inGame.effectText.text, row.nextLevelEffectText.text);   // the same value reads the same

        row.ButtonAct_Boost();
        Assert.Equal(400, user.Coin);
        Assert.Equal(1, game.GetBoostLevel("zoom"));
        Assert.Equal("200", row.cost.amountText.text);
        Assert.Equal("1", badge.boostNumText[0].text);

        inGame.ButtonSelect();
        DialogueBoost dialog = Object.FindObjectOfType<DialogueBoost>();
        Assert.Equal("200", dialog.upgradeCost.amountText.text);
        Assert.Equal("+10<size=42>%</size>", dialog.currentEffectText.text);
        Assert.Equal("+20<size=48>%</size>", dialog.nextEffectText.text);
        dialog.ButtonAct_Upgrade();
        UnityHost.Step();
        Assert.Equal(200, user.Coin);
        Assert.Equal(2, game.GetBoostLevel("zoom"));
        Assert.True(dialog == null);
        Assert.Equal("+20%", inGame.effectText.text);
        Assert.Equal("2", badge.boostNumText[0].text);
        Assert.False(badge.boostAnchor[1].activeSelf);

        // A game left unconfirmed gives the boosts' cost back.
        DataClass.Instance.CheckGameConfirmAndRestoreCost();
        Assert.Equal(500, user.Coin);
        Assert.Null(UnityHost.LastException);
    }

    [Fact]
    public void RivalRewardUnlockPaysOnceAndThenTheIndexCanBeSelected()
    {
        BootWith(() =>
        {
            new GameObject("UIAnchorOver").tag = "UIAnchorOver";
            new GameObject("SpriteProvider").AddComponent<SpriteProvider>().preparedSprite = new[] { Resources.Load<Sprite>("icon-unlock") };
            Prefabs(Dialog<DialogueCost>("dlgCost"));
        });
        AppData.Instance.matchRewardCost = Enumerable.Range(1, 4).Select(i => new DCCost(DCCostType.coin, 100 * i)).ToArray();
        AppData.Instance.vsRewardUnlockCost = Enumerable.Range(0, 4).Select(i => new DCCost(DCCostType.coin, 1350)).ToArray();
        UserData user = DataClass.Instance.userData;
        user.Coin = 2000;
        user.MaxVsReward = 2;
        ChangeRivalSlotUI slot = null;
        UnityHost.Build(() =>
        {
            slot = UI<ChangeRivalSlotUI>("rivalSlot3");
            slot.vsRewardIndex = 3;
            slot.activator = UI<ChangeRivalUI>("changeRival");
            slot.rewardText = UI<Text>("reward", slot.transform);
            slot.rewardTab = Tabs(3, slot.transform);
        });
        Assert.Equal(1, slot.rewardTab.GetCurrentTab());   // next to unlock

        slot.ButtonAct_Unlock();
        Object.FindObjectOfType<DialogueCost>().ButtonActSelect(0);
        Assert.Equal(650, user.Coin);
        Assert.Equal(3, user.MaxVsReward);
        Assert.Equal(0, slot.rewardTab.GetCurrentTab());
        int dialogs = Object.FindObjectsOfType<DialogueCost>().Length;
        slot.ButtonAct_Unlock();   // no longer offered
        Assert.Equal(dialogs, Object.FindObjectsOfType<DialogueCost>().Length);

        slot.ButtonAct_Select();
        Assert.Equal(3, DataClass.Instance.gameData.MatchRewardIndex);
        Assert.Equal(650, user.Coin);
        Assert.Null(UnityHost.LastException);
    }

    // ---- scene layout helpers ----

    /// <summary>Boots from scene 0 into scene 1 laid out by the host plus extra design objects.</summary>
    void BootWith(Action extra)
    {
        UnityHost.RegisterScene(1, "Main", () =>
        {
            GameScenes.BuildMain();
            new GameObject("UIAnchor").tag = "UIAnchor";
            new GameObject("DCResourceProvider").AddComponent<DCResourceProvider>().isPrimary = true;
            extra();
        });
        SceneManager.LoadScene(0);
        UnityHost.Run(4);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>Hands prefabs to the scene's PrefabProvider before it wakes.</summary>
    static void Prefabs(params GameObject[] prefabs)
    {
        Object.FindObjectOfType<PrefabProvider>().preparedPrefab = prefabs;
    }

    static T UI<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    static DCTabSelect Tabs(int count, Transform parent = null)
    {
        DCTabSelect tab = UI<DCTabSelect>("tab", parent);
        tab.tabs = Enumerable.Range(0, count).Select(i => new GameObject("tab" + i)).ToArray();
        return tab;
    }

    static DCCostControl Cost(Transform parent)
    {
        DCCostControl cost = UI<DCCostControl>("cost", parent);
        cost.amountText = UI<Text>("amount", cost.transform);
        cost.costType = null;
        return cost;
    }

    static GameObject Dialog<T>(string name) where T : Dialogue
    {
        return UnityHost.Asset(() =>
        {
            T dlg = UI<T>(name);
            dlg.titleText = UI<Text>("title", dlg.transform);
            dlg.messageText = UI<Text>("message", dlg.transform);
            dlg.yesBtn = new GameObject("yes");
            dlg.noBtn = new GameObject("no");
            dlg.yesBtn.transform.SetParent(dlg.transform);
            dlg.noBtn.transform.SetParent(dlg.transform);
            dlg.iconImage = UI<Image>("icon", dlg.transform);
            if (dlg is DialogueCost withCost) withCost.costControl = Cost(dlg.transform);
            return dlg.gameObject;
        });
    }

    static SeasonSlotUI SeasonSlot()
    {
        SeasonSlotUI slot = UI<SeasonSlotUI>("seasonSlot");
        slot.btnImage = UI<Image>("btn", slot.transform);
        slot.seasonImage = UI<Image>("season", slot.transform);
        slot.seasonNumText = UI<Text>("num", slot.transform);
        slot.infoTab = Tabs(2, slot.transform);
        slot.seasonNumDisplayObj = new GameObject("numDisplay");
        return slot;
    }

    static StageSlotUI StageSlot(int i)
    {
        if (i == 9)
        {
            StageFinalSlotUI final = UI<StageFinalSlotUI>("final");
            final.infoTab = Tabs(2, final.transform);
            final.medalTab = Tabs(4, final.transform);
            final.starGatherText = UI<Text>("stars", final.transform);
            final.buttonImage = UI<Image>("btn", final.transform);
            return final;
        }
        if (i == 3 || i == 8)
        {
            StageBonusSlotUI bonus = UI<StageBonusSlotUI>("bonus");
            bonus.infoTab = Tabs(2, bonus.transform);
            bonus.buttonImage = UI<Image>("btn", bonus.transform);
            return bonus;
        }
        StageQualifySlotUI slot = UI<StageQualifySlotUI>("qualify");
        slot.infoTab = Tabs(2, slot.transform);
        slot.buttonImage = UI<Image>("btn", slot.transform);
        slot.stageNumText = UI<Text>("num", slot.transform);
        slot.missionStarObj = new[] { new GameObject("star0"), new GameObject("star1"), new GameObject("star2") };
        return slot;
    }

    /// <summary>Two air rifles for sale, art for the rifles and scope, sprites, toasts and the credit dialog.</summary>
    static void ShopDesign()
    {
        ShopItem("aGun02", new DCCost(DCCostType.coin, 500), 0).itemOption = new ItemOption { optionType = ItemOption.OptionType.Stability, optionValue = 0.2f };
        ShopItem("aGun03", new DCCost(DCCostType.coin, 800), 2);
        ShopItem("aGun01", null, 0);
        ShopItem("scope01", null, 0);
        SpriteProvider sprites = new GameObject("SpriteProvider").AddComponent<SpriteProvider>();
        sprites.preparedSprite = new[] { Resources.Load<Sprite>("coin") };
        ToasterMessage toaster = UI<ToasterMessage>("Toaster");
        toaster.storeAnchor = new GameObject("store").transform;
        toaster.displayAnchor = new GameObject("display").transform;
        toaster.anim = toaster.gameObject.AddComponent<Animator>();
        toaster.simpleMsgObj = UnityHost.Asset(() =>
        {
            MsgSimpleText msg = UI<MsgSimpleText>("msg");
            msg.msgText = UI<Text>("text", msg.transform);
            return msg.gameObject;
        });
        Prefabs(Dialog<Dialogue>("dlg"));
    }

    /// <summary>Sets up an item (new when a cost is given) with its showcase and playable art.</summary>
    static ItemStatic ShopItem(string name, DCCost cost, int licence)
    {
        ItemStatic item = cost == null ? GameObject.Find(name).GetComponent<ItemStatic>() : new GameObject(name).AddComponent<ItemStatic>();
        if (cost != null)
        {
            item.itemType = DCItemType.Airgun;
            item.itemName = name;
            item.cost = cost;
            item.limitLicense = licence;
        }
        item.showcasePrefabPath = "show-" + name;
        item.playablePrefabPath = "gun-" + name;
        UnityHost.RegisterPrefab(item.showcasePrefabPath, () => new GameObject(item.showcasePrefabPath));
        UnityHost.RegisterPrefab(item.playablePrefabPath, () => new GameObject(item.playablePrefabPath));
        return item;
    }

    /// <summary>The shop screen on its air rifle tab.</summary>
    static ShopUI Shop()
    {
        ShopUI shop = null;
        UnityHost.Build(() =>
        {
            GameObject panel = new GameObject("shopPanel");
            Transform p = panel.transform;
            DCTabSelect btnTab = Tabs(3, p), adBtnTab = Tabs(2, p);
            DCCostControl cost = Cost(p);
            ItemOptionUI option = UI<ItemOptionUI>("option", p);
            option.optionNameText = UI<Text>("name", option.transform);
            option.optionValueText = UI<Text>("value", option.transform);
            shop = UI<ShopUI>("shop");
            shop.btnTab = btnTab;
            shop.adBtnTab = adBtnTab;
            shop.cost = cost;
            shop.optionUI = option;
            shop.itemTypeTab = UI<DCSelect>("typeTab", p);
            shop.itemNameText = UI<Text>("itemName", p);
            shop.equipMark = new GameObject("equipMark");
            shop.itemShowcaseAnim = panel.AddComponent<Animator>();
            shop.itemShowcaseAnchor = new[] { new GameObject("anchor0").transform, new GameObject("anchor1").transform };
            shop.licenseLockObj = new GameObject("licenseLock");
            shop.licenseLockImage = UI<Image>("licenseImage", p);
            shop.licenseLockNumStringText = UI<Text>("licenseText", p);
            shop.otherTabBtn = new GameObject("other");
            shop.otherTabImage = UI<Image>("otherImage", p);
            shop.otherTabNameText = UI<Text>("otherName", p);
            shop.prevButton = UI<Button>("prev", p);
            shop.nextButton = UI<Button>("next", p);
            shop.currentItemType = DCItemType.Airgun;
        });
        return shop;
    }
}
