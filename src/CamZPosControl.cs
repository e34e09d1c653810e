/*
 * Moves the camera along local z so that a reference layout of defaultScreenSize fits the screen.
 * This also runs in the editor, because of ExecuteInEditMode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CamZPosControl : MonoBehaviour 
{
	public Vector2 defaultScreenSize = new Vector2(768, 1360);

	private Camera cam;
	private Transform myTrans;

	public bool everyFrame = false;

	private int tryCount = 0;

	void OnEnable()
	{
		tryCount = 0;
	}

	void UpdateCam()
	{
		if (myTrans == null)
			myTrans = transform;
		if (cam == null)
			cam = GetComponent<Camera> ();

		// The fitted height is the larger of the reference height and the reference width scaled
		// to the screen's aspect. At 1080x1920, 768/1080*1920 ≈ 1365 beats 1360, so with a 60°
		// field of view z ≈ -1365/2*1.732 ≈ -1182.
		float fitHeight = Mathf.Max (defaultScreenSize.y, defaultScreenSize.x / Screen.width * Screen.height);
		myTrans.localPosition = new Vector3 (0,0,(-fitHeight/2) * Mathf.Tan(Mathf.Deg2Rad * cam.fieldOfView));
	}

	void Update()
	{
		// The first Update after enabling does nothing, the second positions the camera, and later
		// frames reposition it only when everyFrame is set.
		if (tryCount < 1) {
			tryCount++;
		} else if (tryCount == 1) {
			UpdateCam ();
			tryCount++;
		} else if (tryCount > 1 && everyFrame == true) {
			UpdateCam ();
		}
	}
}
