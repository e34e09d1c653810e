/*
 * Records the chosen score for the player and sends "FIRE" to the sub-game state machine.
 */
using UnityEngine;

public class SimulationUI : MonoBehaviour
{
	public void ButtonAct_FireScore(int scoreNum)
	{
        DataClass.Instance.gameData.SetPlayerScore(scoreNum);
		SubGameControl.Instance.fsm.SendEvent ("FIRE");
	}
}
