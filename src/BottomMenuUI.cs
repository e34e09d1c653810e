/*
 * Bottom menu bar whose buttons drive the main GameControl FSM. The back button's effect depends
 * on the active FSM state. The other buttons open the shop and settings and show or hide the
 * random-battle panel. During a versus match (state "vs" with isVSPlay set), back, send-event and
 * toggle do nothing to the FSM or panels, and the random-battle button does nothing.
 */
using UnityEngine;

public class BottomMenuUI : DCObject 
{
	public GameObject backBtnObj;
    public GameObject RandomBattle;
    public override void Startup(object arg)
	{
		// The back button is hidden only when the argument is the string "title"; null or any
		// other argument shows it.
		if (arg == null || (arg as string) != "title")
			backBtnObj.SetActive (true);
		else if ((arg as string) == "title")
			backBtnObj.SetActive (false);
		
		base.Startup (arg);
	}

	public void ButtonAct_Back()
	{
		if (GameControl.Instance == null)
			return;

		if (GameControl.Instance.fsm.ActiveStateName == "shop") {
			GameControl.Instance.fsm.Fsm.GotoPreviousState ();
		} else if (GameControl.Instance.fsm.ActiveStateName == "title") {
			GameControl.Instance.PopAppExitDialogue ();
		} else if (GameControl.Instance.fsm.ActiveStateName == "vs") {
			// While a versus match is running, back is ignored in the "vs" state.
			if (DataClass.Instance.gameData.isVSPlay == false) {
				// Boost costs are restored before leaving, and user data is saved only when that
				// call returns true.
				if (DataClass.Instance.ResotoreBoostCost ())
					DataClass.Instance.SaveUserData ();

				// The back event depends on the selected weapon mode: AirGun and ShotGun have
				// their own events, and every other mode sends "BACK_AIRPISTOL".
				if (DataClass.Instance.gameData.selectedGameMode == DCGameMode.AirGun)
					GameControl.Instance.fsm.SendEvent ("BACK_AIRGUN");
                else if (DataClass.Instance.gameData.selectedGameMode == DCGameMode.ShotGun)
                    GameControl.Instance.fsm.SendEvent("BACK_SHOTGUN");
                else
					GameControl.Instance.fsm.SendEvent ("BACK_AIRPISTOL");
			}
		} else {
			GameControl.Instance.fsm.SendEvent ("BACK");
		}
	}

	public void ButtonAct_SendEvent(string eventName)
	{
		if (GameControl.Instance.fsm.ActiveStateName.Equals("vs") == false || DataClass.Instance.gameData.isVSPlay == false) {
			if (GameControl.Instance != null)
				GameControl.Instance.fsm.SendEvent (eventName);
		}
		// Runs on every call, whether or not the event was sent.
		UnityCallSDK.Instance.GoToShop();
	}

	public void ButtonAct_ToggleObject(string toggleObjectName)
	{
		if (GameControl.Instance.fsm.ActiveStateName.Equals ("vs") && DataClass.Instance.gameData.isVSPlay == true)
			return;
		
		GameObject toggleObj = GameObjectProvider.Instance.GetObject (toggleObjectName);
		// Runs before the lookup, even when no object with that name is found.
		UnityCallSDK.Instance.GoToSetting();
		if (toggleObj != null) {
			// An active object is quit and an inactive one is started with a null argument, so the
			// same button opens and closes it.
			if (toggleObj.activeSelf == true)
				GameObjectProvider.Instance.QuitObject (toggleObj);
			else
				GameObjectProvider.Instance.StartupObject (toggleObj, null);
		}
	}

	public void ButtonAct_RandomBattle()                                                                
	{
		if (GameControl.Instance.fsm.ActiveStateName.Equals ("vs") && DataClass.Instance.gameData.isVSPlay == true)
			return;

		var battleTimer = GameObject.FindObjectOfType<RandomBattleTimerUI>();
		// The panel opens only when a RandomBattleTimerUI exists in the scene and its remaining
		// time has reached zero or below.
		if (battleTimer == null || battleTimer.GetRemainTime() > 0) return;

		RandomBattle.gameObject.SetActive(true);           
	}
    /// <summary>
    /// Hides the random-battle panel again.
    /// </summary>
    public  void Btn()
    {
        RandomBattle.gameObject.SetActive(false);
    }
}
