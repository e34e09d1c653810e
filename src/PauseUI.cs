/*
 * Pauses the game and sets exitMenuIsPop while this UI is enabled, and clears the flag and resumes
 * on disable; it can also set the flag again every frame. Each step is skipped when
 * GameControl.Instance is null.
 */
using UnityEngine;

public class PauseUI : MonoBehaviour 
{
	public bool setExitFlagEveryUpdate;

	void OnEnable()
	{
        if(GameControl.Instance != null)
        {
		    GameControl.Instance.exitMenuIsPop = true;
		    GameControl.PauseGame();
        }
	}

	void Update()
	{
        if(GameControl.Instance != null)
        {
		    if(setExitFlagEveryUpdate)
		    {
			    GameControl.Instance.exitMenuIsPop = true;
		    }
        }
	}

	void OnDisable()
	{
        if(GameControl.Instance != null)
		{
		    GameControl.Instance.exitMenuIsPop = false;
		    GameControl.ResumeGame();
		}
	}
}
