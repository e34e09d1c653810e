/*
 * Turns a drag into aim rotation and crosshair placement. Touch events arrive through TouchHandler
 * subscriptions made in OnEnable. A touch starts aiming only when the SubGameControl state machine
 * is in shotInfo, moves add smoothed offsets to objectPos, and release sends FIRE while in aim.
 * Update eases currentRot toward objectPos, applies it clamped to anchor and places hairs over
 * target. When zeroPosition is set, Update instead eases anchor back to identity.
 */
using System;
using UnityEngine;

public class AimControl : MonoBehaviour
{
	private void Awake()
	{
		this.dpi = Screen.dpi;
		this.canvasRect = this.uiCam.GetComponent<RectTransform>();
	}

	private void OnEnable()
	{
		Debug.Log("OnEnable");
		if (TouchHandler.Instance == null)
		{
			return;
		}
		TouchHandler.Instance.OnTouchBegin.OnAction += new Action<Vector2>(this.OnTouchStart);
		TouchHandler.Instance.OnTouchMove.OnAction += new Action<Vector2>(this.OnTounchMove);
		TouchHandler.Instance.OnTouchEnd.OnAction += new Action<Vector2>(this.OnTounchEnd);
	}

	private void OnDisable()
	{
		Debug.Log("OnDisable");
		if (TouchHandler.Instance == null)
		{
			return;
		}
		TouchHandler.Instance.OnTouchBegin.OnAction -= new Action<Vector2>(this.OnTouchStart);
		TouchHandler.Instance.OnTouchMove.OnAction -= new Action<Vector2>(this.OnTounchMove);
		TouchHandler.Instance.OnTouchEnd.OnAction -= new Action<Vector2>(this.OnTounchEnd);
	}

	private void Update()
	{
		if (this.qunIsMove)
		{
			this.currentRot.x = Mathf.LerpAngle(this.currentRot.x, this.objectPos.x, Time.deltaTime * 2f);
			this.currentRot.y = Mathf.LerpAngle(this.currentRot.y, this.objectPos.y, Time.deltaTime * 2f);
			// currentRot.x drives the Euler y angle and negated currentRot.y drives the Euler x
			// angle. Only the applied angle is clamped, so currentRot can pass maxAngle, and a
			// reverse drag must unwind the excess first.
			this.anchor.localEulerAngles = new Vector3(Mathf.Clamp(-this.currentRot.y, -this.maxAngle.y, this.maxAngle.y), Mathf.Clamp(this.currentRot.x, -this.maxAngle.x, this.maxAngle.x), 0f);
			this.screenPos = this.mainCam.WorldToViewportPoint(this.target.position);
			// Maps the 0..1 viewport position to canvas units centred on zero. With an 800x600
			// canvas, viewport (0.75, 0.5) gives (200, 0).
			this.uiPos = new Vector2(this.screenPos.x * this.canvasRect.sizeDelta.x - this.canvasRect.sizeDelta.x * 0.5f, this.screenPos.y * this.canvasRect.sizeDelta.y - this.canvasRect.sizeDelta.y * 0.5f);
			this.hairs.anchoredPosition = this.uiPos;
		}
		else if (this.zeroPosition)
		{
			this.anchor.localRotation = Quaternion.Lerp(this.anchor.localRotation, Quaternion.identity, Time.deltaTime * 10f);
			// Under 1 degree either side of zero on both axes (Euler angles read 0..360) it snaps to
			// exact zero and clears currentRot.
			if (Mathf.Min(this.anchor.localEulerAngles.x, 360f - this.anchor.localEulerAngles.x) < 1f && Mathf.Min(this.anchor.localEulerAngles.y, 360f - this.anchor.localEulerAngles.y) < 1f)
			{
				this.anchor.localRotation = Quaternion.identity;
				this.currentRot = Vector2.zero;
				this.zeroPosition = false;
			}
		}
	}

	public void SetActive(bool state)
	{
		base.gameObject.SetActive(state);
	}

	public void InitPosition()
	{
	}

	private void OnTouchStart(Vector2 pos)
	{
		if (SubGameControl.Instance.fsm.ActiveStateName.Equals("shotInfo"))
		{
			Debug.Log("OnTouchStart_aimControl");
			this.qunIsMove = true;
			this.startPoint = pos;
			this.objectPos = this.currentRot;
			this.deltaPoint = this.currentRot;
			SubGameControl.Instance.fsm.SendEvent("AIMSTART");
		}
	}

	private void OnTounchMove(Vector2 pos)
	{
		// The offset is measured from the touch start, not from the last move, so a finger held
		// off-centre keeps adding to objectPos on each event. Example: with dpi 400, sensitive 1
		// and speed 10, a 40-pixel drag gives 40 × 1 × 0.1 × 10 / 40 = 1.
		this.deltaPoint = (pos - this.startPoint) * this.sensitive * this.widthRatio * this.speed / (0.1f * this.dpi);
		// deltaLerp moves 20% of the way toward deltaPoint per move event. Starting from 0 with
		// deltaPoint 1, successive events add 0.2, then 0.36.
		this.deltaLerp = Vector2.Lerp(this.deltaLerp, this.deltaPoint, 0.2f);
		this.objectPos += this.deltaLerp;
	}

	private void OnTounchEnd(Vector2 pos)
	{
		this.qunIsMove = false;
		if (SubGameControl.Instance.fsm.ActiveStateName.Equals("aim"))
		{
			SubGameControl.Instance.fsm.SendEvent("FIRE");
		}
	}

	public Transform anchor;

	public Transform target;

	public RectTransform hairs;

	public Animator anim;

	public Camera mainCam;

	public Canvas uiCam;

	public RectTransform canvasRect;

	private Vector2 screenPos;

	private Vector2 uiPos;

	private bool qunIsMove;

	private Vector2 currentRot;

	private Vector2 objectPos;

	public float speed;

	private float widthRatio = 0.1f;

	public float sensitive;

	private float dpi;

	public Vector2 maxAngle;

	private Vector2 startPoint;

	private Vector2 deltaPoint;

	private Vector2 deltaLerp;

	public bool zeroPosition;
}
