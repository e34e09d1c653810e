/*
 * Base for circular gauges: fill and color amounts plus start and end colors. On enable it calls
 * SetUI and resets the cached previous values to -1. Each frame it passes the frame time to
 * UpdateCircle, which subclasses override along with SetUI.
 */
using UnityEngine;

public class CircleGauge : MonoBehaviour 
{
	public float fillAmt = 1.0f;
	public float colorAmt = 1.0f;
	public Color colorStart = Color.white;
	public Color colorEnd = Color.red;

	/// <summary>
	/// The cached previous values are not serialized, and OnEnable resets them after SetUI has run.
	/// </summary>
	[System.NonSerialized]
	public float oldfill;
	[System.NonSerialized]
	public float oldcolor;

	void OnEnable()
	{
		SetUI ();

		oldfill = -1;
		oldcolor = -1;
	}

	void Update()
	{
		UpdateCircle (Time.deltaTime);
	}

	public virtual void UpdateCircle(float time)
	{
	}

	public virtual void SetUI()
	{
	}
}
