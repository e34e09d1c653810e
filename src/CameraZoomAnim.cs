/*
 * Animates the aim camera between its starting field of view and a zoomed view. ZoomIn sets a
 * target rotation toward the current target and a narrower field of view, and ZoomOut heads back.
 * Update eases toward whichever target is active and snaps to it once close.
 */
using UnityEngine;

public class CameraZoomAnim : MonoBehaviour 
{
	private Camera cam;
	private float backupZoomValue;
	/// <summary>
	/// 0 is idle, 1 is zooming in toward point and zoomValue, 2 is returning to backupZoomValue and
	/// the identity rotation.
	/// </summary>
	private int zoomType;
	private Quaternion point;
	public float zoomValue = DCConst.defaultAirPistolView;
	private float speed = 10f;

	private float boostRat=0;//부스트 배율
	private float itemRat=0;

	void Start()
	{
		cam = GetComponent<Camera> ();
		// The field of view at Start is what ZoomOut returns to.
		backupZoomValue = cam.fieldOfView;
		itemRat = 2.0f * DataClass.Instance.userData.GetEquippedItemOptionOf (ItemOption.OptionType.Zoom2) ;
	}

	void Update()
	{
		switch (zoomType) 
		{
		case 1:
			// Lerping from the current value each frame by deltaTime*speed closes a fixed fraction
			// of the remaining gap, so the motion slows as it nears the target.
			cam.fieldOfView = Mathf.Lerp (cam.fieldOfView, zoomValue, Time.deltaTime * speed);
			transform.localRotation = Quaternion.Lerp (transform.localRotation, point, Time.deltaTime * speed);

			// Within 0.1 the values are snapped and the state goes idle, because the easing alone
			// never lands exactly.
			if (Mathf.Abs (cam.fieldOfView - zoomValue) < 0.1f) {
				transform.localRotation = point;
				cam.fieldOfView = zoomValue;
				zoomType = 0;
			}
			break;
		case 2:
			cam.fieldOfView = Mathf.Lerp (cam.fieldOfView, backupZoomValue, Time.deltaTime * speed);
			transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.identity, Time.deltaTime * speed);

			if (Mathf.Abs (cam.fieldOfView - backupZoomValue) < 0.1f) {
				transform.localRotation = Quaternion.identity;
				cam.fieldOfView = backupZoomValue;
				zoomType = 0;
			}
			break;
		}
	}

	public void ZoomIn()
	{
		// A random offset of up to 0.03 units in x and y keeps the aim from being perfectly
		// centered.
		Vector3 noise = Random.insideUnitCircle * 0.03f;
		// Requires currentTargetObj to hold at least two entries; index 1 is aimed at.
		point = Quaternion.LookRotation (DataClass.Instance.gameData.currentTargetObj [1].transform.position + noise - transform.position);
        boostRat = DataClass.Instance.gameData.GetBoostLevel("zoom") * 0.6f; //보정치

        // Each item point takes 2 and each zoom boost level 0.6 off the default view. For example,
        // item option 1 and boost level 2 give default − 2 − 1.2 = default − 3.2.
        zoomValue = DCConst.defaultAirPistolView - itemRat - boostRat;
		zoomType = 1;
	}

	public void ZoomOut()
	{
		zoomType = 2;
	}
}
