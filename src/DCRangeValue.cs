/*
 * Maps a float position to a percentage-style value: a fixed value before the range, a linear
 * blend from start to end inside it, and a fixed value after it. The ratio form gives the same
 * result divided by 100.
 */
using UnityEngine;

[System.Serializable]
public class DCRangeValue
{
	public int beforeValue;
	public int startValue;
	public int endValue;
	public int afterValue;
	
	public int rangeStart;
	public int rangeEnd;
	
	public DCRangeValue()
	{
		beforeValue = 100;
		startValue = 100;
		endValue = 100;
		afterValue = 100;
		
		rangeStart = 0;
		rangeEnd = 0;
	}
	
	public DCRangeValue(int b, int f, int t, int a, int s, int e)
	{
		beforeValue = b;
		startValue = f;
		endValue = t;
		afterValue = a;
		
		rangeStart = s;
		rangeEnd = e;
	}
	
	public int getCurrentValue(float rangeVal)
	{
		if(rangeVal < rangeStart)
		{
			return beforeValue;
		}
		else if(rangeVal >= rangeStart && rangeVal < rangeEnd)
		{
			// Example: start 100, end 200, range 0..10, input 5 gives Lerp at 0.5 = 150. The int
			// cast truncates, so 150.9 would become 150.
			return (int)Mathf.Lerp(startValue, endValue, rangeEnd != rangeStart ? (rangeVal - rangeStart) / (rangeEnd - rangeStart) : 0);
		}
		else
		{
			return afterValue;
		}
	}
	
	public float getCurrentRatio(float rangeVal)
	{
		if(rangeVal < rangeStart)
		{
			return beforeValue / 100f;
		}
		else if(rangeVal >= rangeStart && rangeVal < rangeEnd)
		{
			// Same blend as getCurrentValue, but without truncation, so 150 becomes 1.5.
			return Mathf.Lerp(startValue, endValue, rangeEnd != rangeStart ? (rangeVal - rangeStart) / (rangeEnd - rangeStart) : 0) / 100;
		}
		else
		{
			return afterValue / 100f;
		}
	}
}
