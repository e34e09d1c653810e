/*
 * Lets an animation write into a text label. When the animation ends, it starts the selected game
 * mode by sending the matching start event to the game controller's state machine.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimToTextChange : MonoBehaviour
{
    public Text textUI;

    public void ChangeText(string str)
    {
        textUI.text = str;
    }

    public void EndAnimation()
    {
        // Any mode other than these three sends no event, so the state machine does not move on.
        switch (DataClass.Instance.gameData.selectedGameMode) {
            case DCGameMode.AirGun:
                GameControl.Instance.fsm.SendEvent("START_AIRGUN");
                break;
            case DCGameMode.AirPistol:
                GameControl.Instance.fsm.SendEvent("START_AIRPISTOL");
                break;
            case DCGameMode.ShotGun:
                GameControl.Instance.fsm.SendEvent("START_SHOTGUN");
                break;
        }
    }
}
