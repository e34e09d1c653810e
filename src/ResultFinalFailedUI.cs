using UnityEngine;
using UnityEngine.UI;
public class ResultFinalFailedUI : MonoBehaviour
{
	public Text titleText;

	private void OnEnable ()
	{
		this.UpdateUI ();
	}

	private void UpdateUI ()
	{
		// Stages come in blocks of ten per round, so stage 23 shows round 3.
		this.titleText.text = string.Format ("{0} {1}", Localization.Get ("finalRound"), DataClass.Instance.userData.GetRecentStageNum () / 10 + 1);
	}

	public void BackEvent(){
		GameControl.Instance.fsm.SendEvent ("EXIT_GAME");
	}
}
