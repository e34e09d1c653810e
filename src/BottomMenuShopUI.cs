/*
 * Back button for the shop menu: inside the "shop" state it returns the main FSM to the state it
 * came from, and in any other state it sends "BACK".
 */
using UnityEngine;

public class BottomMenuShopUI : MonoBehaviour 
{
	public void ButtonAct_Back()
	{
		if (GameControl.Instance == null)
			return;
		if (GameControl.Instance.fsm.ActiveStateName == "shop")
			GameControl.Instance.fsm.Fsm.GotoPreviousState();
		else
			GameControl.Instance.fsm.SendEvent ("BACK");
	}
}
