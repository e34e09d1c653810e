/*
 * Plays a failure sound and then shows a localized "not enough" dialog for the cost type; picking
 * the first button opens the credit shop on that currency.
 */
using UnityEngine;

public static class NotEnoughCredit 
{
	public static void PopNotEnoughDlg(DCCostType costType)
	{
		DCUtility.soundPopAtOrigin("failed", false);

		// Only bucks and coin get a dialog; any other cost type plays the sound and nothing else.
		if(costType  == DCCostType.bucks)
		{
			Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg",parentName:"UIAnchorOver").GetComponent<Dialogue>();
			dlg.Init(Localization.Get("notEnoughBucks"), SpriteProvider.Instance.GetSprite("bucks"), Localization.Get("notEnoughBucks"), Localization.Get("buy"), Localization.Get("cancel"),(int num)=>{
				// Button index 0 opens the shop; any other index does nothing here.
				if(num == 0)
				{
					GameObjectProvider.Instance.StartupObject("creditShop", "bucks");
				}
			},false);
		}

		if(costType == DCCostType.coin)
		{
			Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg",parentName:"UIAnchorOver").GetComponent<Dialogue>();
			dlg.Init(Localization.Get("notEnoughCoin"), SpriteProvider.Instance.GetSprite("coin"), Localization.Get("notEnoughCoin"), Localization.Get("buy"), Localization.Get("cancel"),(int num)=>{
				if(num == 0)
				{
					GameObjectProvider.Instance.StartupObject("creditShop", "coin");
				}
			},false);
		}
	}

	/// <summary>
	/// An overload that forwards only the cost's type, so the amount plays no part.
	/// </summary>
	public static void PopNotEnoughDlg(DCCost cost)
	{
		PopNotEnoughDlg(cost.type);
	}
}
