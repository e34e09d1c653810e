/*
 * Shows the Japanese icon when the language setting is exactly "japanese", and the global icon
 * otherwise, each time the object is enabled.
 */
using UnityEngine;

public class OtherGamesUI : MonoBehaviour 
{
	public GameObject htowerGlobalIconObj;
	public GameObject htowerJpnIconObj;

	void OnEnable()
	{
		if(SettingData.Instance.language == "japanese")
		{
			htowerGlobalIconObj.SetActive(false);
			htowerJpnIconObj.SetActive(true);
		}else{
			htowerGlobalIconObj.SetActive(true);
			htowerJpnIconObj.SetActive(false);
		}
	}
}
