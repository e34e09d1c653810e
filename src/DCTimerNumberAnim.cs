using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Counts from startTime to finalTime, up or down depending on their order, with pause support, and
/// calls onTimeEnd on arrival.
/// </summary>
public class DCTimerNumberAnim : MonoBehaviour
{
	public float		startTime;							// Start time no matter how much offest in second
	public float		finalTime;							// Final time no matter how much offest in second
	private float		start;							// Start time offset (Time.time)
	private float		pauseStart;					// Offset time when timer is pause
	private float		stop;							// stop time offset (Time.time)
	private float		pauseDuration;					// total pause time
	private bool		timerRun;						// bool is timer is running
	private bool		pause;						// bool is timer need to be pause
	public Text		timeText;						// text mesh object for assign number
	public string		formatString;					// String format for number
	public bool		floatToFloor;					// Change float number to floor or ceil
	public bool		startWithEnable;				// start the timer automatically when enabled
	public DCAction		onTimeEnd;
	

	void Awake () 
	{
		if( timeText == null )
		{
			timeText = gameObject.GetComponent<Text>();
		}
	}

	void OnEnable()
	{
		initTimer();

		if( startWithEnable )
		{
			startTimer();
		};
	}
	
	public float getCurrentTime()
	{
		// stop == 0 is the "not stopped" marker, so a stop at exactly Time.time 0 would read as
		// never stopped.
		if( !timerRun && stop == 0 )
		{
			// default time. nothing to calculate
			return startTime;
		}
		
		if( stop != 0 )
		{
			// stop time offset. calculate by formular
			float duration = (stop - start - pauseDuration);
			return (startTime>finalTime) ? startTime - duration : startTime + duration;
		}
		else
		{
			// still running. calculate by formular
			float duration = (Time.time - start - pauseDuration) -((pause) ?  (Time.time-pauseStart) : 0f);
			return (startTime>finalTime) ? startTime - duration : startTime + duration;
		}
	}
	
	void updateLable()
	{
		float time = getCurrentTime();
		// Counting down: the end is reached once the value is at or below finalTime.
		if( startTime > finalTime && stop == 0 )
		{
			float exceedTime = time - finalTime;
			if( exceedTime <= 0 )
			{
				// timer is end.
				stopTimer();
				// Moves stop back by the overshoot so later reads land exactly on finalTime.
				// Example: finalTime 0 and value -0.2 moves stop back 0.2 seconds.
				stop += exceedTime;
				time = finalTime;

				// stopTimer has already set stop, so this branch runs only once per run; onTimeEnd
				// must be assigned.
				onTimeEnd.doAction();
			}
		}
		else if( startTime < finalTime && stop == 0 )
		{
			float exceedTime = time - finalTime;
			if( exceedTime >= 0 )
			{
				// timer is end.
				stopTimer();
				stop -= exceedTime;
				time = finalTime;

				onTimeEnd.doAction();
			}
		}

		if( floatToFloor )
		{
			// Counting down uses ceiling and counting up uses floor, so a shown number changes
			// only once a full second has passed.
			time = ( startTime > finalTime ) ? Mathf.Ceil( time ) : Mathf.Floor( time );
		}
		
		// update timeText if exist
		if( timeText != null )
		{
			timeText.text = time.ToString( (!string.IsNullOrEmpty(formatString)) ? formatString : "0" );
		}
	}

	
	/// <summary>
	/// Resets state and shows startTime; start is not cleared, and startTimer sets it again.
	/// </summary>
	public void initTimer()
	{
		pauseDuration = 0f;
		stop = 0f;
		timerRun = false;
		pause = false;
		
		// stop is 0 and timerRun is false here, so the label shows startTime.
		updateLable();
	}

	public void pauseTimer()
	{
		// Repeat calls are ignored, so the first pauseStart stays.
		if( !pause )
		{
			pause = true;
			pauseStart = Time.time;
			updateLable();
		}
	}

	public void resumeTimer()
	{
		if( pause )
		{
			// Calculate pause time befor revome pause flag
			pauseDuration += Time.time - pauseStart;
			pause = false;
		}
	}

	public void startTimer()
	{
		// A second call while running is ignored and does not restart.
		if( !timerRun )
		{
			timerRun = true;
			start = Time.time;
		}
	}

	public void stopTimer()
	{
		// Folding in any open pause keeps the stopped value correct.
		stop = Time.time;
		timerRun = false;
		resumeTimer();
	}

	void Update()
	{
		if( timerRun && !pause )
		{
			updateLable();
			
		}
	}
}
