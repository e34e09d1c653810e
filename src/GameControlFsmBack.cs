/*
 * Answers the BackEvent message sent to UIDontBack panels by stepping GameControl's FSM back to
 * its previous state.
 */
using UnityEngine;

public class GameControlFsmBack : MonoBehaviour {

	void BackEvent()
	{
		GameControl.Instance.fsm.Fsm.GotoPreviousState ();
	}
}
