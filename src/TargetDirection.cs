/*
 * Points an indicator at the clay in currentTargetObj[1]. Each frame it aims its transform at that
 * clay and reduces yaw (+90) and pitch to signed angles. It shows targetAnchor, rolled toward the
 * clay, only when their combined size exceeds showLength.
 */
using UnityEngine;

public class TargetDirection : MonoBehaviour {

	private Transform		tf;
	public GameObject		targetAnchor;

	private float			xx;
	private float			yy;

	public float			showLength;
	public float			length;

	// Use this for initialization
	void Start () {
	
		tf = GetComponent<Transform> ();
	}
	
	// Update is called once per frame
	void Update () {

		// With slot 1 empty, nothing changes and the anchor keeps its last visibility.
		if (DataClass.Instance && DataClass.Instance.gameData.currentTargetObj[1]) {
			tf.LookAt (DataClass.Instance.gameData.currentTargetObj [1].transform);
			// Yaw 300 becomes 390, then 30.
			xx = GetAngle2Float (tf.localEulerAngles.y + 90);
			yy = GetAngle2Float (tf.localEulerAngles.x);

			// Combined off-axis angle in degrees.
			length = Mathf.Sqrt(xx * xx + yy * yy);

			if (length > showLength) {
				SetTargetAnchorActive (true);
				targetAnchor.transform.localEulerAngles = new Vector3 (Mathf.Atan2 (yy, xx) * Mathf.Rad2Deg, 0, 0);
			} else {
				SetTargetAnchorActive (false);
			}
		}
	
	}

	private float GetAngle2Float (float angle) 
	{
		// Folds angles into about ±180 with a single 360 step.
		if (angle > 180) {
			return angle - 360;
		}
		if (angle < -180) {
			return angle + 360;
		}

		return angle;
	}

	private void SetTargetAnchorActive(bool isVisible) {
		// Calls SetActive only when the visibility changes.
		if (targetAnchor.activeSelf != isVisible) {
			targetAnchor.SetActive(isVisible);
		}
	}
}
