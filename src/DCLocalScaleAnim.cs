/*
 * Scales selected local axes of an anchor object by the curve value at elapsed time times
 * speedMultiflier, times multiplier, and optionally times the scale captured in Awake. OnEnable
 * fixes the start time, which includes startDelay and an optional random offset, and the end time,
 * then applies the curve's value at zero. Update applies the curve each frame. When
 * disableOnAnimEnd is set and the end time has passed, the component disables itself.
 */
using UnityEngine;

public class DCLocalScaleAnim : MonoBehaviour
{
    public GameObject anchor;
    public AnimationCurve animCurve;
    public bool x;
    public bool y;
    public bool z;
	public bool ignoreTimeScale = false;
    public float multiplier = 1.0f;
    public float speedMultiflier = 1.0f;
    public bool disableOnAnimEnd = false;
    public bool randomStart = false;
    public bool scaleByInitScale = false;

    public float startDelay = 0;

	private float startTime;
    Transform anchorTransform;

    float animLength;
    float endTime;
    bool isStart;

    Vector3 initScale;

    void Awake()
    {
        if (anchor == null)
        {
            anchor = this.gameObject;
        }
        anchorTransform = anchor.transform;
        // Example: last key at 2, startDelay 1 and speedMultiflier 2 give animLength 3 and endTime
        // = startTime + (3 - 1) / 2 = startTime + 1.
        animLength = animCurve[animCurve.length - 1].time + startDelay;
        // initScale is taken only once, so later enables scale relative to the scale at Awake, not
        // the current scale.
        initScale = anchor.transform.localScale;

    }

    void OnEnable()
    {
        isStart = true;
		// The delay and the random offset push startTime later, so elapsed time is negative until
		// they pass. Example: now 10 with delay 1 and no random offset gives startTime 11.
		startTime = (ignoreTimeScale == false ? Time.time : Time.realtimeSinceStartup) +
		            (randomStart ? Random.Range(0.0f, animCurve[animCurve.length - 1].time) : 0) + startDelay;

        if (anchor == null)
        {
            anchor = this.gameObject;
        }
		float t = animCurve.Evaluate(0)*multiplier;
		
		anchorTransform.localScale = new Vector3(x ? (scaleByInitScale ? t*initScale.x : t) : anchor.transform.localScale.x,
                                                y ? (scaleByInitScale ? t * initScale.y : t) : anchor.transform.localScale.y,
                                                z ? (scaleByInitScale ? t * initScale.z : t) : anchor.transform.localScale.z);
        // endTime is where the curve, played at speedMultiflier from startTime, reaches its last key.
        endTime = startTime + (animLength - startDelay) / speedMultiflier;
    }
    void Update()
    {
        if (isStart)
        {

            if (disableOnAnimEnd)
            {
                // The check runs before this frame's scale is written, so the last frame still
                // applies a scale after enabled is set to false.
                if ((ignoreTimeScale == true && Time.realtimeSinceStartup > endTime) ||
                    (ignoreTimeScale == false && Time.time > endTime))
                {
                    isStart = false;
                    this.enabled = false;

                }
            }

			// speedMultiflier 2 plays the curve twice as fast.
			float t = animCurve.Evaluate(speedMultiflier* ((ignoreTimeScale == false ? Time.time : Time.realtimeSinceStartup) - startTime))*multiplier;
			anchorTransform.localScale = new Vector3(x ? (scaleByInitScale ? t * initScale.x : t) : anchor.transform.localScale.x,
                                                    y ? (scaleByInitScale ? t * initScale.y : t) : anchor.transform.localScale.y,
                                                    z ? (scaleByInitScale ? t * initScale.z : t) : anchor.transform.localScale.z);
        }
    }
}
