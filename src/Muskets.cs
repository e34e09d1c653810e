/*
 * On start, calls GoToSettleMuskets, then increments the saved FinishGame_Muskets_1_1_1 count, 0
 * when unset, and reports that key to the SDK.
 */
using UnityEngine;

public class Muskets : MonoBehaviour
{
	private void Start()
	{
		UnityCallSDK.Instance.GoToSettleMuskets();
		int count = PlayerPrefs.GetInt("FinishGame_Muskets_1_1_1");
		count++;
		UnityCallSDK.U3dCallSDKGameProgress("FinishGame_Muskets_1_1_1", null, null, null, null);
		PlayerPrefs.SetInt("FinishGame_Muskets_1_1_1", count);
		Debug.Log("111111111");
	}

	private void Update()
	{
	}
}
