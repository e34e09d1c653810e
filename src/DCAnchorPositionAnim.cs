/*
 * Moves a RectTransform's anchored position from pos1 toward pos2 using animCurve evaluated at the
 * seconds since enable. Lerp clamps the curve value to 0..1. targetObject defaults to this
 * object's own RectTransform.
 */
using UnityEngine;

public class DCAnchorPositionAnim : MonoBehaviour
{

	public Vector3 pos1, pos2;
	public AnimationCurve animCurve;
	public RectTransform targetObject;
	private RectTransform myTransform;
	private float startTime;
	// Use this for initialization
	void Awake ()
	{
		if (targetObject == null) {
			targetObject = this.transform as RectTransform;
		}
	}
	void OnEnable ()
	{
		startTime = Time.time;
		targetObject.anchoredPosition3D = Vector3.Lerp (pos1, pos2, animCurve.Evaluate (Time.time - startTime));
	}
	// Update is called once per frame
	void Update ()
	{
		targetObject.anchoredPosition3D = Vector3.Lerp (pos1, pos2, animCurve.Evaluate (Time.time - startTime));
	}
}
