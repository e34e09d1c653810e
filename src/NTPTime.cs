/*
 * A single-instance component that gets the current time from a web time service with WWW, inside
 * a coroutine with a five-second timeout, and passes a success flag and a local DateTime to a
 * callback. Awake destroys any duplicate, and also any instance created before StartFlag.isStart
 * is set. isReady is cleared while a request runs and set again when it finishes, whether it
 * succeeded or not.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text.RegularExpressions;

public class NTPTime : MonoBehaviour 
{
	public static NTPTime Instance;

	public bool isReady;

	void Awake()
	{
		if(Instance != null || !StartFlag.isStart)
		{
			Destroy(this.gameObject);
			return;
		}
		Instance = this;
		isReady = false;
	}
	
	public void GetWWWTime(Action<bool, DateTime> timeRecieve)
	{
		StartCoroutine(GetWWWTimeExecute(timeRecieve));
	}

	public IEnumerator GetWWWTimeExecute(Action<bool, DateTime> timeRecieve)
	{
		float timeOut = 5f;
		float timer = 0f;
		bool failed = false;
		
		DateTime nowSave = DateTime.MinValue;
		
		WWW www = new WWW("http://nist.time.gov/actualtime.cgi?lzbc=siqm9b");
		
		isReady = false;
		
		while (!www.isDone)
		{
			// The timeout adds up Time.deltaTime across frames, so it counts scaled game time
			// rather than wall-clock time.
			if(timer > timeOut)
			{
				failed = true;
				break;
			}
			
			timer+=Time.deltaTime;
			yield return null;
		}
		
		if(string.IsNullOrEmpty(www.error) && !failed && Regex.IsMatch(www.text, @"\btime=""\d+""")) 
		{
			// Takes the quoted value of the time attribute in the response body; a body without
			// one takes the failure branch.
			string microseconds = Regex.Match(www.text, @"(?<=\btime="")[^""]*").Value;
			// The value is divided by 1000 to turn microseconds into milliseconds, e.g.
			// 1500000000000000 becomes 1500000000000 ms since the epoch.
			double miliseconds = Convert.ToInt64(microseconds) / 1000d;
			
			nowSave = new System.DateTime(1970, 1, 1).AddMilliseconds(miliseconds).ToLocalTime();
			isReady = true;
			if(timeRecieve != null)
			{
				timeRecieve(true, nowSave);
			}
		}
		else
		{
			isReady = true;
			if(timeRecieve != null)
			{
				// On a failure, the callback gets false together with the device's own clock, not
				// MinValue.
				timeRecieve(false, DateTime.Now);
			}
		}
	}
}
