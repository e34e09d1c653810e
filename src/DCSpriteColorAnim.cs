/*
 * Tints a SpriteRenderer between two colors, using animCurve evaluated at the seconds since enable
 * or since the last OnRefresh call.
 */
using UnityEngine;


public class DCSpriteColorAnim : MonoBehaviour
{
	
	public SpriteRenderer img;

	public AnimationCurve animCurve;

	public Color startColor;

	public Color endColor;

	private float startTime;

	void OnEnable()
	{
		startTime = Time.time;

		if( img == null )
		{
			img = gameObject.GetComponent<SpriteRenderer>();
		}
	}

	void Update ()
	{
		// A curve value of 0 gives startColor and 1 gives endColor, and Color.Lerp clamps anything
		// outside that range.
		img.color = Color.Lerp( startColor, endColor, animCurve.Evaluate( Time.time - startTime ) );
	}

	public void OnRefresh()
	{
		startTime = Time.time;
		img.color = Color.Lerp( startColor, endColor, animCurve.Evaluate( Time.time - startTime ) );
	}
}
