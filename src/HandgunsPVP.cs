/*
 * On start, increments the saved FinishGame_HandgunsPVP_1_1_1 count, starting from 0 when unset,
 * and reports that key to the SDK.
 */
using UnityEngine;

public class HandgunsPVP : MonoBehaviour
{
	private void Start()
	{
		int count = PlayerPrefs.GetInt("FinishGame_HandgunsPVP_1_1_1");
		count++;
		UnityCallSDK.U3dCallSDKGameProgress("FinishGame_HandgunsPVP_1_1_1", null, null, null, null);
		PlayerPrefs.SetInt("FinishGame_HandgunsPVP_1_1_1", count);
		Debug.Log("手枪");
	}

	private void Update()
	{
	}
}
