/*
 * Tints UI Images with a travelling wave: every interval seconds, each image gets a color between
 * downColor and upColor taken from alphaCurve.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCAlphaWaveAnim : MonoBehaviour
{
	public Image[]spriteArray;
	public AnimationCurve alphaCurve;
	public Color upColor,downColor;
	public float animSpeed,interval;
	float startTime,intervalTimer;
	
	void OnEnable ()
	{
		startTime=Time.time;
		intervalTimer=Time.time+interval;
	}
	
	void Update ()
	{
		if (Time.time > intervalTimer) {
			intervalTimer=Time.time+interval;
			float time_offset = (Time.time-startTime)*animSpeed;
			for(int i=0;i<spriteArray.Length;i++){
				// Image i samples the curve at i/count plus elapsed time times animSpeed; with 4
				// images at offset 0 that is 0, 0.25, 0.5 and 0.75.
				spriteArray[i].color =Color.Lerp(downColor,upColor,alphaCurve.Evaluate(i/(float)spriteArray.Length+time_offset));
			}
		}
	}
}
