/*
 * Button that sends its configured event name to the main GameControl FSM, if a GameControl
 * instance exists.
 */
using UnityEngine;

public class ButtonToMainFsm : DCButtonToAction 
{
	public string eventName;

	public override void ButtonAct()
	{
		if (GameControl.Instance != null)
			GameControl.Instance.fsm.SendEvent (eventName);
	}
}
