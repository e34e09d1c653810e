using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// Counts down the random battle cooldown from UserData.LastRandomBattleTime; the random battle
/// opens only when GetRemainTime reaches 0.
/// </summary>
public class RandomBattleTimerUI : MonoBehaviour {
	public Text timerText;
	public Image timeGauge;

	float nextRandomBattleTime;
	public DCTab timerTab;

	bool isActivated = false;
	float nextUpdateTime = 0f;

	void OnEnable()
	{
		if(DataClass.Instance == null)
			return;
		if(!StartFlag.isStart)
			return;

		DataClass.Instance.userData.OnLastRandomBattleTimeChange.OnAction += UpdateTimer;
		nextUpdateTime = Time.realtimeSinceStartup;
		UpdateTimer (DataClass.Instance.userData.LastRandomBattleTime);
	}

	void OnDisable()
	{
		if(DataClass.Instance == null)
			return;
		if(!StartFlag.isStart)
			return;

		DataClass.Instance.userData.OnLastRandomBattleTimeChange.OnAction -= UpdateTimer;
	}

	void UpdateTimer(double lastTime)
	{
		isActivated = false;

		// The cooldown is randomBattleIntervalMin minutes from the stored OLE date, converted to a
		// realtime deadline.
		nextRandomBattleTime = Mathf.Max (0f, (float)(DCConst.randomBattleIntervalMin - (DateTime.Now - DateTime.FromOADate (lastTime)).TotalMinutes) * 60f) + Time.realtimeSinceStartup;

		if(nextRandomBattleTime <= Time.realtimeSinceStartup)
			isActivated = true;

		UpdateMode ();
	}

	void UpdateMode()
	{
		if(isActivated)
		{
			timerTab.TabSelect (1);
		}
		else
		{
			timerTab.TabSelect (0);
			// Adding 1 second rounds the display up, so it never shows 0 while still waiting.
			timerText.text = DCUtility.GetTimeString (nextRandomBattleTime - Time.realtimeSinceStartup + 1f, 0);
			timeGauge.fillAmount = 1f - (nextRandomBattleTime - Time.realtimeSinceStartup) / (DCConst.randomBattleIntervalMin * 60f);
		}
	}

	public float GetRemainTime()
	{
		return Mathf.Max (0f, nextRandomBattleTime - Time.realtimeSinceStartup);
	}

	void Update()
	{
		if(Time.realtimeSinceStartup >= nextUpdateTime)
		{
			// Stepping by 0.2 keeps a steady cadence of five refreshes per second.
			nextUpdateTime += 0.2f;
		}
		else
			return;

		if(isActivated)
		{
			// Handles a later time change that restarts the cooldown.
			if(nextRandomBattleTime > Time.realtimeSinceStartup)
			{
				isActivated = false;
				UpdateMode ();
				return;
			}
		}
		else
		{
			if(nextRandomBattleTime <= Time.realtimeSinceStartup)
			{
				isActivated = true;
				UpdateMode ();
			}
			timerText.text = DCUtility.GetTimeString (nextRandomBattleTime - Time.realtimeSinceStartup + 1f, 0);
			timeGauge.fillAmount = 1f - (nextRandomBattleTime - Time.realtimeSinceStartup) / (DCConst.randomBattleIntervalMin * 60f);
		}
	}
}
