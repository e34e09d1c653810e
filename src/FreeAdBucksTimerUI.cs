/*
 * Shows the countdown to the next free ad reward. When the stored last-claim time changes, it
 * recomputes an absolute deadline on the realtime clock. About five times a second it refreshes
 * the text and gauge, and it switches the tab to the ready state once the deadline passes.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class FreeAdBucksTimerUI : MonoBehaviour {
	public Text timerText;
	public Image timeGauge;

	float nextFreeBucksTime;
	public DCTab timerTab;

	bool isAcitved = false;
	float nextUpdateTime = 0f;

	void OnEnable()
	{
		if(DataClass.Instance == null)
			return;
		if(!StartFlag.isStart)
			return;

		// The handler is added on enable and removed on disable, so only a visible timer reacts to
		// changes.
		DataClass.Instance.userData.OnLastFreeBucksTimeChange.OnAction += UpdateTimer;
		nextUpdateTime = Time.realtimeSinceStartup;
		UpdateTimer (DataClass.Instance.userData.LastFreeBucksTime);
	}

	void OnDisable()
	{
		if(DataClass.Instance == null)
			return;
		if(!StartFlag.isStart)
			return;

		DataClass.Instance.userData.OnLastFreeBucksTimeChange.OnAction -= UpdateTimer;
	}

	void UpdateTimer(double lastTime)
	{
		isAcitved = false;
		UserData ud = DataClass.Instance.userData;

		// lastTime is an OLE Automation date. Remaining seconds are (interval minutes − minutes
		// elapsed) × 60, floored at 0. With a 30-minute interval and 10 elapsed, the deadline is
		// 1200 seconds from now.
		nextFreeBucksTime = Mathf.Max (0f, (float)(DCConst.freeAdBucksIntervalMin - (DateTime.Now - DateTime.FromOADate (lastTime)).TotalMinutes) * 60f) + Time.realtimeSinceStartup;

		if(nextFreeBucksTime <= Time.realtimeSinceStartup)
			isAcitved = true;

		UpdateMode ();
	}

	void UpdateMode()
	{
		if(isAcitved)
		{
			timerTab.TabSelect (1);
		}
		else
		{
			timerTab.TabSelect (0);
			timerText.text = DCUtility.GetTimeString (nextFreeBucksTime - Time.realtimeSinceStartup + 1f, 0);
			// The gauge shows the elapsed fraction: 1200 seconds left of 1800 fills it to about
			// 0.33.
			timeGauge.fillAmount = 1f - (nextFreeBucksTime - Time.realtimeSinceStartup) / (DCConst.freeAdBucksIntervalMin * 60f);
		}
	}

	public float GetRemainTime()
	{
		return Mathf.Max (0f, nextFreeBucksTime - Time.realtimeSinceStartup);
	}

	void Update()
	{
		if(Time.realtimeSinceStartup >= nextUpdateTime)
		{
			// Advancing by 0.2 instead of resetting to now means that after a long gap the check
			// runs on consecutive frames until it catches up.
			nextUpdateTime += 0.2f;
		}
		else
			return;

		if(isAcitved)
		{
			if(nextFreeBucksTime > Time.realtimeSinceStartup)
			{
				isAcitved = false;
				UpdateMode ();
				return;
			}
		}
		else
		{
			if(nextFreeBucksTime <= Time.realtimeSinceStartup)
			{
				isAcitved = true;
				UpdateMode ();
			}
			timerText.text = DCUtility.GetTimeString (nextFreeBucksTime - Time.realtimeSinceStartup + 1f, 0);
			timeGauge.fillAmount = 1f - (nextFreeBucksTime - Time.realtimeSinceStartup) / (DCConst.freeAdBucksIntervalMin * 60f);
		}
	}
}
