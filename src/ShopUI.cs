/*
 * Runs the shop screen, which shows one item page at a time for the chosen item type: the showcase
 * model, the equipped mark, the license lock, option info and the state of the buy, equip and ad
 * buttons. ChangeTab picks the page for a type, and ChangePage moves within it; both set itemData
 * and itemName and then call UpdateUI, which redraws everything from those fields and the user
 * data. The showcase uses two anchors. SwapShowcase moves the current model from anchor 1 to
 * anchor 0 before a slide animation, UpdateUI fills anchor 1 with the new model, and
 * DisableDisappearItem later clears anchor 0. The buy and equip actions change
 * DataClass.Instance.userData and then call UpdateUI.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopUI : MonoBehaviour
{
	public Text      itemNameText;
	public GameObject    equipMark;
    public Animator  itemShowcaseAnim;
	/// <summary>
	/// Index 1 holds the model of the item on screen and index 0 holds the outgoing model, so both
	/// can be on screen while the change animates.
	/// </summary>
	public Transform[] itemShowcaseAnchor;
    public GameObject licenseLockObj;
    public Image      licenseLockImage;
    public Text       licenseLockNumStringText;
    public ItemOptionUI optionUI;
    public GameObject otherTabBtn;
    public Image otherTabImage;
    public Text otherTabNameText;
    public DCTab    btnTab;
    public DCCostControl cost;
    public DCTab adBtnTab;
    public Button   prevButton;
    public Button   nextButton;
    public Sprite airgunShowcaseSprite;
    public Sprite shotgunShowcaseSprite;
    public Sprite scopeShowcaseSprite;
    public Sprite bulletShowcaseSprite;
    public Sprite airPistolShowcaseSprite;
    public Sprite goggleShowcaseSprite;

    public DCSelect    itemTypeTab;


	private string   itemName;
	private ItemStatic   itemData;
	private List<ItemStatic>   itemList;
    public DCItemType currentItemType;
    private int      currentPage;
    /// <summary>
    /// Last page shown for each item type, where -1 means the type has not been opened since the
    /// dictionary was last rebuilt.
    /// </summary>
    private Dictionary<DCItemType, int> selectPageDict;

	// Use this for initialization
	void OnEnable ()
    {
        // The dictionary is rebuilt on every enable, so remembered pages last only while the shop
        // stays enabled. Any type passed to ChangeTab needs an entry here, or the indexer throws.
        selectPageDict = new Dictionary<DCItemType, int>();
        selectPageDict.Add(DCItemType.Airgun, -1);
        selectPageDict.Add(DCItemType.Shotgun, -1);
        selectPageDict.Add(DCItemType.Scope, -1);
        selectPageDict.Add(DCItemType.Bullet, -1);
        selectPageDict.Add(DCItemType.Glove, -1);
        selectPageDict.Add(DCItemType.License, -1);
        selectPageDict.Add(DCItemType.Airpistol, -1);
        selectPageDict.Add(DCItemType.Goggle, -1);

        // currentItemType is public and is not reset, so the first tab shown is its inspector
        // value or the value it held before the last disable.
        ChangeTab(currentItemType);
	}

    void OnDisable ()
    {
    }

	// preload showcase assets on memory so when swaped there is no disruption
	void PreloadShowcase()
	{
		for (int i=0; i<ItemStatic.list.Count; i++)
		{
			// Every load is tagged "show", so UnloadShowcase can release the whole set with one
			// call.
			DCResources.Load<GameObject>(ItemStatic.list[i].showcasePrefabPath, "show");
		}
	}

	void UnloadShowcase()
	{
		DCResources.UnloadTagSet("show");
	}
	
	void ChangeTab(DCItemType itemType)
	{
        currentItemType = itemType;
		var userData = DataClass.Instance.userData;
        itemList = ItemStatic.GetList(itemType);

        // On the first visit to a type, the page opens on the equipped item of that type.
        if (selectPageDict[itemType] == -1)
        {
            itemName = userData.GetEquippedItemOf(itemType);
            if (string.IsNullOrEmpty(itemName))   // when searching all tab for first time, there might not be any equipped item.
            {
                // This fallback needs the type to have at least one item.
                itemName = itemList[0].gameObject.name;
            }
            // For example, if the equipped item is the third entry of itemList, the tab opens on
            // page 2.
            currentPage = itemList.IndexOf(ItemStatic.dict[itemName]);
            itemData = ItemStatic.dict[itemName];
        }
        else
        {
            // On a later visit, the tab resumes on the page the user left.
            currentPage = selectPageDict[itemType];
            itemData = itemList[selectPageDict[itemType]];
            itemName = itemData.gameObject.name;
        }

        // This records the page so that a later visit to the tab goes to the else branch above.
        selectPageDict[itemType] = currentPage;
        // The previous model moves to anchor 0 before the "up" animation starts, and UpdateUI then
        // fills anchor 1 with the new item.
        SwapShowcase();
        itemShowcaseAnim.Play("up", 0, 0f);
        UpdateUI();
    }
	
	void ChangePage(int page)
	{
        // ChangePage does no swap or animation itself, because the Next and Prev buttons handle
        // those before they call it.
        currentPage = page;
        selectPageDict[currentItemType] = currentPage;
		itemData = itemList[page];
		itemName = itemList[page].gameObject.name;
		UpdateUI();
	}

    // just want to make the object disappear when the animation is finished to prevent breaking the immersion.
	public void DisableDisappearItem()
	{
        // This empties the anchor that SwapShowcase moved the outgoing model into.
        itemShowcaseAnchor[0].Clear();
	}

	/// <summary>
	/// Redraws every widget from itemData, itemName, currentPage and the user data, so any change
	/// to those values must be followed by a call to this method.
	/// </summary>
	void UpdateUI(int direction = 0)
	{
		var userData = DataClass.Instance.userData;
		itemNameText.text = Localization.Get(itemData.itemName);

		equipMark.SetActive(userData.equippedItemList.Contains(itemName));

		var prefab = Resources.Load<GameObject>(itemData.showcasePrefabPath);
		// The new model always goes into anchor 1, which is the anchor SwapShowcase reads on the
		// next change.
		itemShowcaseAnchor[1].FillObject(prefab);

        // With 3 items, page 0 disables Prev and page 2 disables Next.
        prevButton.interactable = (currentPage > 0);
        nextButton.interactable = (currentPage < itemList.Count - 1);

        // The lock shows only while the user's License is below the item's limitLicense.
        if(userData.License < itemData.limitLicense)
        {
            licenseLockObj.SetActive(true);

            // The sprite name pads the limit to two digits, so a limit of 3 looks up "license-03".
            licenseLockImage.sprite = SpriteProvider.Instance.GetSprite("license-" +  itemData.limitLicense.ToString("00"));
            // The text shows limitLicense + 1, so a limit of 3 reads as 4.
            licenseLockNumStringText.text = string.Format( Localization.Get("licenseRequire"), (itemData.limitLicense + 1));
        }
        else
        {
            licenseLockObj.SetActive(false);
        }

	    optionUI.Init( itemData.itemOption );

        // The other-tab button points to the paired type: Airgun with Scope, Shotgun with Bullet,
        // and Airpistol with Goggle. This matches TabSelect_Other, and for Glove and License the
        // button is switched off.
        switch(itemData.itemType)
        {
            case DCItemType.Airgun:
                otherTabBtn.SetActive(true);
                otherTabImage.sprite = scopeShowcaseSprite;
                otherTabNameText.text = Localization.Get("scope");
                otherTabImage.SetNativeSize();
                break;
            case DCItemType.Scope:
                otherTabBtn.SetActive(true);
                otherTabImage.sprite = airgunShowcaseSprite;
                otherTabNameText.text = Localization.Get("aGun");
                otherTabImage.SetNativeSize();
                break;
            case DCItemType.Shotgun:
                otherTabBtn.SetActive(true);
                otherTabImage.sprite = bulletShowcaseSprite;
                otherTabNameText.text = Localization.Get("bullet");
                otherTabImage.SetNativeSize();
            break;
            case DCItemType.Bullet:
                otherTabBtn.SetActive(true);
                otherTabImage.sprite = shotgunShowcaseSprite;
                otherTabNameText.text = Localization.Get("sGun");
                otherTabImage.SetNativeSize();
            break;
            case DCItemType.Airpistol:
                otherTabBtn.SetActive(true);
                otherTabImage.sprite = goggleShowcaseSprite;
                otherTabNameText.text = Localization.Get("goggle");
                otherTabImage.SetNativeSize();
                break;
            case DCItemType.Goggle:
                otherTabBtn.SetActive(true);
                otherTabImage.sprite = airPistolShowcaseSprite;
                otherTabNameText.text = Localization.Get("airPistol");
                otherTabImage.SetNativeSize();
                break;
            default:
            otherTabBtn.SetActive(false);
            break;
        }

		// btnTab state 2 is used when the item is both equipped and purchased. An item that is
		// equipped but not purchased falls through to the later branches.
		if (userData.equippedItemList.Contains(itemName) && userData.purchasedItemList.Contains(itemName))     // equipped already
		{
			btnTab.TabSelect(2);
		}
        else if (userData.purchasedItemList.Contains(itemName))
        {
            // A purchased License gets state -1 instead of the equip state 1.
            btnTab.TabSelect(currentItemType != DCItemType.License ? 1 : -1 );
        }
		else
		{
			// Items that are not purchased show state 0 with their cost.
			btnTab.TabSelect(0);
            cost.Cost = itemData.cost;
		}

        // The ad tab uses -1 when ad-free is not offered or the item is already equipped.
        // Otherwise it uses 1 when the item's "-AdFree" flag is positive and 0 when it is not.
        if(itemData.isAdFreeAvailable)
        {
            if(userData.equippedItemList.Contains(itemName))
            {
               adBtnTab.TabSelect(-1); 
            }
            else
            {
                var flag = userData.GetFlag(itemName + "-AdFree");
                adBtnTab.TabSelect( (flag > 0 ) ? 1 : 0);
            }
        }
        else
        {
            adBtnTab.TabSelect(-1);
        }

        // Paired types share one index of itemTypeTab, so for example Airgun and Scope both select
        // 0.
        switch(itemData.itemType)
        {
            case DCItemType.Airgun:
            case DCItemType.Scope:
            itemTypeTab.Select(0, false);
            break;
            case DCItemType.Airpistol:
            case DCItemType.Goggle:
            itemTypeTab.Select(1, false);
            break;
            case DCItemType.Shotgun:
            case DCItemType.Bullet:
            itemTypeTab.Select(2, false);
            break;
            case DCItemType.Glove:
            itemTypeTab.Select(3, false);
            break;
            case DCItemType.License:
            itemTypeTab.Select(4, false);
            break;
        }

	}


    public void ButtonAct_Back()
    {
        // Without a GameControl instance, the Back button does nothing.
        if(GameControl.Instance == null) return;

        // While the state machine is in "shop" it returns to the previous state, and from any
        // other state it sends "BACK".
        if(GameControl.Instance.fsm.ActiveStateName == "shop")
        {
            GameControl.Instance.fsm.Fsm.GotoPreviousState();
        }
        else
        {
            GameControl.Instance.fsm.SendEvent("BACK");
        }

    }
	
    public void TabSelect_Airgun()
    {
        ChangeTab(DCItemType.Airgun);
    }

    public void TabSelect_Shotgun()
    {
        ChangeTab(DCItemType.Shotgun);
    }

    public void TabSelect_AirPistol()
    {
        ChangeTab(DCItemType.Airpistol);
    }

    public void TabSelect_Glove()
    {
        ChangeTab(DCItemType.Glove);
    }

    public void TabSelect_License()
    {
        ChangeTab(DCItemType.License);
    }

    public void TabSelect_Other()
    {
        // Glove and License have no pair, so for those types this call leaves the tab unchanged.
        switch (currentItemType)
        {
            case DCItemType.Airgun:
                    ChangeTab(DCItemType.Scope);
            break;
            case DCItemType.Scope:
                    ChangeTab(DCItemType.Airgun);
            break;
            case DCItemType.Shotgun:
                    ChangeTab(DCItemType.Bullet);
            break;
            case DCItemType.Bullet:
                    ChangeTab(DCItemType.Shotgun);
            break;
            case DCItemType.Airpistol:
                    ChangeTab(DCItemType.Goggle);
            break;
            case DCItemType.Goggle:
                    ChangeTab(DCItemType.Airpistol);
            break;
        }
    }

    private void SwapShowcase()
    {
        // With an empty anchor 1 there is nothing to move, and anchor 0 keeps whatever it already
        // holds.
        if (itemShowcaseAnchor[1].childCount > 0)
        {
            var child = itemShowcaseAnchor[1].GetChild(0);
            itemShowcaseAnchor[0].Clear();
            // The model is re-parented, not copied, so anchor 1 is left empty for UpdateUI to
            // fill.
            child.SetParent(itemShowcaseAnchor[0]);
            // Resetting the local position and scale places the outgoing model at the origin of
            // anchor 0 at unit scale.
            child.localPosition = Vector3.zero;
            child.localScale = Vector3.one;
        }
    }

    public void ButtonAct_Next()
    {
        currentPage ++;
        // On the last page the index is clamped back and no swap or animation runs, but ChangePage
        // still redraws the same page. For example, with 3 items, page 2 becomes 3 and is set back
        // to 2.
        if (currentPage >= itemList.Count)
        {
            currentPage = itemList.Count - 1;
        }
        else
        {
            SwapShowcase();
            itemShowcaseAnim.Play("right", 0, 0f);
        }
        ChangePage(currentPage);
    }

    public void ButtonAct_Prev()
    {
        currentPage --;
        // On page 0 the index is clamped to 0 and the item is only redrawn.
        if (currentPage < 0)
        {
            currentPage = 0;
        }
        else
        {
            SwapShowcase();
            itemShowcaseAnim.Play("left", 0, 0f);
        }
        ChangePage(currentPage);
    }

    public void ButtonAct_BuyItem()
    {
		var userData = DataClass.Instance.userData;
        // The purchase is skipped for a missing item, a free item or an item already purchased.
        if(itemData == null ) return;

        if(itemData.cost.type == DCCostType.free ) return;
        if(userData.purchasedItemList.Contains(itemName)) return;

        // An item locked by license shows a toast naming the required license, and no cost is
        // taken.
        if (userData.License < itemData.limitLicense)
        {
             ToasterMessage.Instance.SetSimpleMessage(
                  string.Format( Localization.Get("licenseRequire"), (itemData.limitLicense + 1) )
                 , string.Empty );
        }
        else if (userData.ConsumeCost(itemData.cost))
        {
            DCUtility.soundPopAtOrigin("buy", false);
			// A successful purchase adds the item to the purchased list and equips it at once.
			userData.purchasedItemList.Add(itemName);
            userData.EquipItem(itemData);
            
            if(userData.GetFlag(itemName + "-AdFree") > 0)
            {
                // The ad-free flag is reset to 0 because the item is now owned.
                userData.SetFlag(itemName + "-AdFree", 0);
            }

        // On the License tab the page index is used as the license level, so buying page 4 raises
        // a lower License to 4.
        if(currentItemType == DCItemType.License &&   userData.License < currentPage )
        {
            userData.License = currentPage;
        }
            
            // The screen is redrawn before the user data is saved.
            UpdateUI();
            DataClass.Instance.SaveUserData();
            
        }
        else
        {
            // When ConsumeCost returns false, a dialog for the missing cost is shown.
            NotEnoughCredit.PopNotEnoughDlg(itemData.cost);
        }



    }


    public void ButtonAct_EquipItem()
    {
		var userData = DataClass.Instance.userData;
        if(itemData == null) return;
        // Equipping needs the item to be purchased and not already equipped.
        if(userData.equippedItemList.Contains(itemName)) return;
        if(!userData.purchasedItemList.Contains(itemName)) return;
            
        userData.EquipItem(itemData);
		UpdateUI();
    }

    public void ButtonAct_AdFreeGet()
    {
        var userData = DataClass.Instance.userData;
        if(itemData == null) return;
        // The ad-free path is only for items that offer it and are not yet purchased.
        if(!itemData.isAdFreeAvailable) return;
        if(userData.purchasedItemList.Contains(itemName)) return;

        GetAdReward();

    }
    void GetAdReward()
    {
        var userData = DataClass.Instance.userData;
        // Setting the flag to 1 makes UpdateUI select ad tab state 1 and lets
        // ButtonAct_EquipAdFreeItem equip the item again later.
        userData.SetFlag(itemName + "-AdFree", 1);
        userData.EquipItem(itemData);
        UpdateUI();
    }

    public void ButtonAct_EquipAdFreeItem()
    {
        var userData = DataClass.Instance.userData;
        // Equipping through this path needs the item's "-AdFree" flag to be at least 1.
        if(userData.GetFlag(itemName + "-AdFree") < 1) return;
         userData.EquipItem(itemData);
        UpdateUI();
    }
}
