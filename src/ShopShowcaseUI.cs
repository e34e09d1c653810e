/*
 * Forwards a call to the shop's DisableDisappearItem, which clears its outgoing showcase anchor.
 */
using UnityEngine;

public class ShopShowcaseUI : MonoBehaviour
{
	public ShopUI   shopUI;
	
	public void DisableDisappearItem()
	{
		shopUI.DisableDisappearItem();
	}
}
