/*
 * A button handler that asks the scene's NTPTime for the web time and writes it into a Text,
 * prefixed "X " when the request failed.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class NTPTimeTest : MonoBehaviour 
{
	public Text timeText;

	public void ButtonAct_GetTime()
	{
		NTPTime ntpTime = FindObjectOfType<NTPTime>();
		ntpTime.GetWWWTime((isSuccess, nowSave)=>{
			timeText.text = (isSuccess ? " > " : "X ") + "now : " + nowSave + "\npst :" + TimeZoneInfo.ConvertTimeToUtc(nowSave.AddHours(-7));
		});
	}
}
