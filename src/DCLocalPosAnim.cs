/*
 * Moves a target's local position between pos1 and pos2 by a curve of seconds since enable,
 * snapping to pos1 on enable. The target defaults to this object's transform.
 */
using UnityEngine;


public class DCLocalPosAnim : MonoBehaviour
{
    public Vector3 pos1;
    public Vector3 pos2;
    public AnimationCurve animCurve;
    public Transform targetObject;

    Transform myTransform;
    float startTime;

    void Awake()
    {
        if (targetObject == null)
        {
            targetObject = this.transform;
        }
    }

    void OnEnable()
    {
        startTime = Time.time;
        targetObject.localPosition = Vector3.Lerp(pos1, pos2, 0);
    }

    void Update()
    {
        // Lerp clamps the curve value, so curve values above 1 hold pos2 and values below 0 hold
        // pos1.
        targetObject.localPosition = Vector3.Lerp(pos1, pos2, animCurve.Evaluate(Time.time - startTime));
    }
}
