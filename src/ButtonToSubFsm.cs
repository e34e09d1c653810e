/*
 * Button that sends its configured event name to the sub-game FSM, and does nothing when no
 * SubGameControl instance exists.
 */
using UnityEngine;

public class ButtonToSubFsm : DCButtonToAction 
{
	public string eventName;

	public override void ButtonAct()
	{
		if (SubGameControl.Instance != null)
			SubGameControl.Instance.fsm.SendEvent (eventName);
	}
}
