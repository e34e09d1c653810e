/*
 * Rotates the object in discrete steps. Whenever the accumulated time exceeds interval, it applies
 * rotationsPerSecond once as Euler degrees and resets the timer. Objects with a Rigidbody count
 * time in FixedUpdate, and others count it in Update.
 */
using UnityEngine;

public class SpinFixedInterval : MonoBehaviour
{
    public Vector3 rotationsPerSecond = new Vector3(0.0f, 0.0f, 0.0f);
    public bool ignoreTimeScale;
    public float interval;
    private Transform mTrans;
    private float oldRealTime;
    private float realDelta;

    private float timer;

    void Start()
    {
        mTrans = transform;
    }

    void FixedUpdate()
    {
        if (GetComponent<Rigidbody>() != null)
        {
            // Inside FixedUpdate the delta times give the fixed step.
            timer += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            if(timer > interval)
            {
                // The timer is reset to zero rather than reduced by interval, so any time beyond
                // the interval is discarded.
                timer = 0;
                ApplyDelta();
            }
        }
    }

    public void ApplyDelta()
    {
        // The whole vector is applied as one fixed rotation per step and is not scaled by elapsed
        // time.
        Quaternion rot = Quaternion.Euler(rotationsPerSecond);

        mTrans.rotation = mTrans.rotation * rot;
    }

    void Update()
    {
        // realDelta is measured every frame, even with a Rigidbody. On the first frame it spans
        // the time since startup.
        realDelta = Time.realtimeSinceStartup - oldRealTime;
        oldRealTime = Time.realtimeSinceStartup;

        if (GetComponent<Rigidbody>() == null)
        {
            timer += ignoreTimeScale ? realDelta : Time.smoothDeltaTime;
            if (timer > interval)
            {
                timer = 0;
                ApplyDelta();
            }
        }
    }
}
