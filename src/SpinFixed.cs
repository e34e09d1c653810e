using UnityEngine;

/// <summary>
/// Spins by rotationsPerSecond turns per second on each axis, plus a random offset.
/// </summary>
public class SpinFixed : MonoBehaviour 
{
	public Vector3 rotationsPerSecond = new Vector3(0.0f, 0.0f, 0.0f);
	public Vector3 rotationRandomRange = new Vector3(0.0f,0.0f,0.0f);
    private Vector3 realRotationPerSecond;
    public bool ignoreTimeScale;
    private Transform mTrans;
    private float oldRealTime;
    private float realDelta;
    void OnEnable()
    {
        mTrans = transform;

        // The random offset is re-rolled on every enable.
        realRotationPerSecond = rotationsPerSecond + new Vector3(Random.Range(-rotationRandomRange.x,rotationRandomRange.x)
                                                                ,Random.Range(-rotationRandomRange.y,rotationRandomRange.y)
                                                                ,Random.Range(-rotationRandomRange.z,rotationRandomRange.z));
    }

	void FixedUpdate ()
    {
        // Objects with a Rigidbody rotate in FixedUpdate and others rotate in Update, never both.
        // Inside FixedUpdate the delta times give the fixed step.
        if (GetComponent<Rigidbody>() != null)
        {
            ApplyDelta(ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
        }
	}

	public void ApplyDelta (float delta)
    {
        // Converts turns to degrees. For example, 0.5 turns per second with a delta of 0.02 s
        // gives 3.6 degrees.
        delta *= 360;
        Quaternion rot = Quaternion.Euler(realRotationPerSecond * delta);

        // Multiplying on the right applies the rotation in local space.
        mTrans.rotation = mTrans.rotation * rot;
    }

	void Update ()
    {
        // The first frame's realDelta spans the time since startup.
        realDelta = Time.realtimeSinceStartup - oldRealTime;
        oldRealTime = Time.realtimeSinceStartup;

        if (GetComponent<Rigidbody>() == null)
        {
            ApplyDelta(ignoreTimeScale ? realDelta : Time.smoothDeltaTime);

        }
	}
}
