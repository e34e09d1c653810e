/*
 * On start, calls GoToSettleHandguns, then increments the saved FinishGame_Handguns_1_1_1 count, 0
 * when unset, and reports the key to the SDK.
 */
using UnityEngine;

public class Handguns : MonoBehaviour
{
	private void Start()
	{
		UnityCallSDK.Instance.GoToSettleHandguns();
		int count = PlayerPrefs.GetInt("FinishGame_Handguns_1_1_1");
		count++;
		UnityCallSDK.U3dCallSDKGameProgress("FinishGame_Handguns_1_1_1", null, null, null, null);
		PlayerPrefs.SetInt("FinishGame_Handguns_1_1_1", count);
	}

	private void Update()
	{
	}
}
