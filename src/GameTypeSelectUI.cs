/*
 * Switches the game type between single and VS play, keeps a tab control in step (tab 1 for
 * vsGame, tab 0 otherwise), and sends the matching event to GameControl's state machine.
 */
using UnityEngine;

public class GameTypeSelectUI : MonoBehaviour {
    public DCTab typeTab;

    void OnEnable()
    {
        // OnEnable can fire before the data singleton exists or before startup is flagged;
        // skipping the refresh then avoids reading missing data.
        if (DataClass.Instance != null && StartFlag.isStart)
        {
            UpdateUI();
        }
    }

    private void UpdateUI()
    {
        GameData gameData = DataClass.Instance.gameData;
        if (gameData.gameType == GameData.GameType.vsGame)
        {
            typeTab.TabSelect(1);
        }
        else
        {
            typeTab.TabSelect(0);
        }
    }

    public void ButtonAct_Select()
    {
        GameData gameData = DataClass.Instance.gameData;
        if (gameData.gameType == GameData.GameType.vsGame)
        {
            // While a VS match is in play (isVSPlay true), pressing the button changes nothing.
            if (gameData.isVSPlay == false)
            {
                gameData.gameType = GameData.GameType.singleGame;

                UpdateUI();

                // The event name follows the selected gun mode. Any other mode sends no event but
                // still switches to single play.
                if (gameData.selectedGameMode == DCGameMode.AirGun)
                {
                    GameControl.Instance.fsm.SendEvent("AIRGUN");

                }
                else if (gameData.selectedGameMode == DCGameMode.ShotGun)
                {
                    GameControl.Instance.fsm.SendEvent("SHOTGUN");
                }
                else if (gameData.selectedGameMode == DCGameMode.AirPistol)
                {
                    GameControl.Instance.fsm.SendEvent("AIRPISTOL");
                }

                // User data is saved only when ResotoreBoostCost reports true.
                if (DataClass.Instance.ResotoreBoostCost())
                {
                    DataClass.Instance.SaveUserData();
                }
            }

        }
        else
        {
            // Entering VS always clears isVSPlay before the VS event is sent.
            gameData.isVSPlay = false;
            gameData.gameType = GameData.GameType.vsGame;
            UpdateUI();

            GameControl.Instance.fsm.SendEvent("VS");
        }
    }

}
