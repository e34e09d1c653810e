/*
 * Picks a frame from spriteSeq each frame using animCurve over the seconds since enable,
 * optionally offset by a random point up to the curve's last key time.
 */
using UnityEngine;

public class DCSpriteSeqAnim : MonoBehaviour
{
	public Sprite[] spriteSeq;
	public AnimationCurve animCurve;
	public bool randomStart;

	public SpriteRenderer sprite;

	private float startTime;
	
	// Use this for initialization
	void OnEnable ()
	{
		startTime = Time.time;

		if( randomStart )
		{
			startTime += Random.Range( 0f, animCurve[animCurve.length-1].time );
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		float prog = animCurve.Evaluate( Time.time - startTime );
		// Curve output from 0 to 1 maps across the array, so 0.5 with 8 sprites gives index 4; the
		// clamp keeps 1.0 and stray values on a valid index.
		sprite.sprite = spriteSeq[Mathf.Clamp(Mathf.FloorToInt( prog * spriteSeq.Length ),0,spriteSeq.Length-1)];
	}
}
