/*
 * Drives the selected local Euler angles of an anchor object directly from a curve of elapsed
 * time. Axes that are not selected are left as they are. The curve output is the angle in degrees,
 * not a blend factor. The start time is set on enable and can optionally be pushed later by a
 * random amount, up to the time of the last key.
 */
using UnityEngine;

public class DCLocalRotAnim : MonoBehaviour
{
    public GameObject anchor;
    public AnimationCurve animCurve;
    public bool x;
    public bool y;
    public bool z;
    public bool ignoreTimeScale = false;
    public bool randomStart = false;
    

    float startTime;

    Transform anchorTransform;

    void Awake()
    {
        if (anchor == null)
        {
            anchor = this.gameObject;
        }
        anchorTransform = anchor.transform;
    }

    void OnEnable()
    {
        startTime = ignoreTimeScale == false ? Time.time : Time.realtimeSinceStartup;
        if (randomStart)
        {
            // Adding to startTime makes elapsed time start negative, by up to the curve's length.
            // The curve needs at least one key, or this index fails.
            startTime += UnityEngine.Random.Range(0.0f, animCurve[animCurve.length - 1].time);
        }
        if (anchor == null)
        {
            anchor = this.gameObject;
        }
        // On enable, the pose is set to the curve's value at time zero, whatever the random
        // offset.
        float t = animCurve.Evaluate(0);
        anchorTransform.localEulerAngles = new Vector3(
            x ? t : anchor.transform.localEulerAngles.x,
            y ? t : anchor.transform.localEulerAngles.y,
            z ? t : anchor.transform.localEulerAngles.z);
    }
    void Update()
    {
        float t = animCurve.Evaluate((ignoreTimeScale == false ? Time.time : Time.realtimeSinceStartup) - startTime);
        anchorTransform.localEulerAngles = new Vector3(
                           x ? t : anchor.transform.localEulerAngles.x,
                           y ? t : anchor.transform.localEulerAngles.y,
                           z ? t : anchor.transform.localEulerAngles.z);
    }
}
