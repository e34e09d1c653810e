/*
 * On start, calls GoToSettleDarts, then increments the saved FinishGame_Frisbee_1_1_1 count and
 * reports that key to the SDK.
 */
using UnityEngine;

public class Darts : MonoBehaviour
{
	private void Start()
	{
		UnityCallSDK.Instance.GoToSettleDarts();
		int count = PlayerPrefs.GetInt("FinishGame_Frisbee_1_1_1");
		count++;
		UnityCallSDK.U3dCallSDKGameProgress("FinishGame_Frisbee_1_1_1", null, null, null, null);
		PlayerPrefs.SetInt("FinishGame_Frisbee_1_1_1", count);
	}

	private void Update()
	{
	}
}
