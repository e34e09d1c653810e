/*
 * Fades a Text between startColor and endColor along animCurve, timed from enable or OnRefresh. It
 * can use unscaled real time, so it keeps running while Time.timeScale is zero.
 */
using UnityEngine;

using UnityEngine.UI;

public class DCTextColorAnim : MonoBehaviour
{
	
	public Text text;

	public AnimationCurve animCurve;

	public Color startColor;

	public Color endColor;

	public bool ignoreTimeScale;

	private float startTime;

	void OnEnable()
	{
		startTime = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;

		if( text == null )
		{
			text = gameObject.GetComponent<Text>();
		}
	}

	void Update ()
	{
		text.color = Color.Lerp( startColor, endColor, animCurve.Evaluate( (ignoreTimeScale ? Time.realtimeSinceStartup : Time.time) - startTime ) );
	}

	public void OnRefresh()
	{
		startTime = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
		// Elapsed time here is zero, so the color jumps to the curve's start value at once instead
		// of waiting for the next Update.
		text.color = Color.Lerp( startColor, endColor, animCurve.Evaluate( (ignoreTimeScale ? Time.realtimeSinceStartup : Time.time) - startTime ) );
	}
}
