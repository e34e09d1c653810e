/*
 * One pop-up bonus target driven by a PlayMaker FSM. InitTarget hides and resets it. SetMode rolls
 * random motion flags, speeds, active time and scale. TargetPop raises it, then marks it Active,
 * arms a timeout and sends "NEXT". TargetMove starts looping tweens. A click sends "BREAK". When
 * the active time passes while the FSM is in "move", Update sends "TIMEOUT". TargetDown and
 * TargetBreakDown lower it and report "NEXT" or "END".
 */
using UnityEngine;

public class TargetBonusControl : MonoBehaviour {

	public TargetState		targetState;
	public PlayMakerFSM		fsm;
	public DCTab          	targetStateTab;

	public Transform		xAnimAnchor;
	public Transform		rotAnimAnchor;
	public Transform		yAnimAnchor;
	public Transform		scaleAnchor;
	public Transform		targetAnchor;

	public GameObject		explodeFXPrefab;

	public float			xAnimOffset = 0.5f;
	public float			yShowPos;
	public float			yHidePos = -1.64f;
	public float			yAnimOffset = -0.33f;
	public float			rotAnimOffset = 40;

	public float			minScale = 0.5f;
	public float			maxScale = 1.5f;

	private bool			isRotAnim;
	private bool			isMoveAnim;
	private bool			isYMoveAnim;

	private float			speed;
	private float			rotSpeed;
	private float			activeDuration;
	private float			targetEndTime;

	private bool			rotDir;

	private float			startTime;
	public AnimationCurve		activeTimeCurve;

	void Awake(){
		// activeTimeCurve is read with seconds since Awake, so active durations follow play time.
		startTime = Time.time;
	}

	public bool IsActiveTarget ()
	{
		// Every state except Hide counts as active, including Ready and Break. A target that is
		// popping or breaking still holds its slot in the cluster's count.
		return !(targetState == TargetState.Hide);
	}

	public void InitTarget()
	{
		// A targetEndTime of 0 turns off the timeout check in Update.
		targetEndTime = 0;
		targetState = TargetState.Hide;
		targetStateTab.TabSelect(0);
		iTween.Stop (xAnimAnchor.gameObject);
		iTween.Stop (rotAnimAnchor.gameObject);
		iTween.Stop (yAnimAnchor.gameObject);
		xAnimAnchor.localPosition = Vector3.zero;
		rotAnimAnchor.localEulerAngles = Vector3.zero;
		yAnimAnchor.localPosition = new Vector3 (0, yHidePos , 0);
		scaleAnchor.localScale = Vector3.one;
	}

	public void SetMode()
	{
		targetState = TargetState.Ready;
		// Each motion is a separate coin flip, so a target may get none, some or all three.
		isRotAnim = (Random.Range (0, 100) >= 50 ? true : false);
		isMoveAnim = (Random.Range (0, 100) >= 50 ? true : false);
		isYMoveAnim = (Random.Range (0, 100) >= 50 ? true : false);
		speed = Random.Range (0.5f, 1.0f);
		rotSpeed = Random.Range (30f, 60f);

		// Duration is in [c, c + 1) seconds, where c is the curve value. A curve value of 2 gives
		// 2–3 s.
		activeDuration = Random.Range (activeTimeCurve.Evaluate(Time.time - startTime), activeTimeCurve.Evaluate(Time.time - startTime) + 1f);

		// Draws above 1 clamp to 1. With the defaults of 0.5 to 1.5, the scale ends in 0.5–1, and
		// draws of 1 or more all give 1.
		float rate = Mathf.Clamp (Random.Range (minScale, maxScale), 0, 1);

		scaleAnchor.localScale = Vector3.one * rate;
	}

	public void TargetPop()
	{
		targetState = TargetState.Ready;
		iTween.MoveTo(yAnimAnchor.gameObject, iTween.Hash("islocal", true,
														  	"y", yShowPos,
														  	"time", 0.3f,
														    "easetype", iTween.EaseType.easeOutSine,
			                      							"onCompleteTarget", gameObject,
			                      							"onComplete", "TargetPopEnd"));
	}

	private void TargetPopEnd()
	{
		targetState = TargetState.Active;
		// Arms the timeout read in Update.
		targetEndTime = Time.time + activeDuration;
		fsm.SendEvent("NEXT");
	}

	public void TargetMove()
	{
		// The loop runs center, -xDir, center, +xDir, center. The random sign picks which side
		// comes first.
		float xDir = xAnimOffset * ((Random.Range(0, 100) < 50) ? 1 : -1);

		if(isMoveAnim) {
			iTween.MoveTo(xAnimAnchor.gameObject, iTween.Hash("isLocal", true,
			                                                  "speed", speed,
			                                                  "path", (new Vector3[]{
				Vector3.zero,
				new Vector3(0 - xDir, 0, 0),
				Vector3.zero,
				new Vector3(xDir, 0, 0),
				Vector3.zero,
			}),
			                                                  "looptype", iTween.LoopType.loop,
			                                                  "easetype", iTween.EaseType.linear,
			                                                  "moveToPath", false));
		}

		if(isYMoveAnim){
			// This path is built from local y 0 and yAnimOffset, not from yShowPos.
			iTween.MoveTo (yAnimAnchor.gameObject, iTween.Hash ("isLocal", true,
			                                                    "speed", speed,
			                                                    "path", (new Vector3[] {
				Vector3.zero,
				new Vector3 (0,yAnimOffset, 0),
				Vector3.zero
			}),
			                                                    "looptype", iTween.LoopType.loop,
			                                                    "easetype", iTween.EaseType.easeInOutSine,
			                                                    "moveToPath", false));
		}

		if(isRotAnim){
			rotDir = (Random.Range(0, 100) < 50 ? true : false);
			// Swings to ±rotAnimOffset. RotAnimEnd flips the direction and reissues, so the swing
			// goes on until iTween.Stop.
			iTween.RotateTo (rotAnimAnchor.gameObject, iTween.Hash ("isLocal", true,
			                                                        "speed", rotSpeed,
			                                                        "z", (!rotDir ? rotAnimOffset : -rotAnimOffset),
			                                                        "oncompletetarget", gameObject,
			                                                        "oncomplete", "RotAnimEnd",
			                                                        "easetype", iTween.EaseType.easeInOutSine));
		}
	}

	private void RotAnimEnd()
	{
		rotDir = !rotDir;

		iTween.RotateTo(rotAnimAnchor.gameObject, iTween.Hash("isLocal", true,
															  "speed", rotSpeed,
			                                              	  "z", (!rotDir ? rotAnimOffset : -rotAnimOffset),
			                      							  "oncompletetarget", gameObject,
			                      							  "oncomplete", "RotAnimEnd",
		    												    "easetype", iTween.EaseType.easeInOutSine));
	}

	public void TargetDown()
	{
		// Break keeps IsActiveTarget true while the target sinks.
		targetState = TargetState.Break;
		iTween.MoveTo(yAnimAnchor.gameObject, iTween.Hash("islocal", true,
			"y", yHidePos,
			"time", 0.3f,
			"easetype", iTween.EaseType.easeOutSine,
			"onCompleteTarget", gameObject,
			"onComplete", "TargetDownEnd"));
	}

	private void TargetDownEnd()
	{
		fsm.SendEvent("NEXT");
	}

	public void TargetFailed()
	{

	}

	public void TargetBreak()
	{
		iTween.Stop (xAnimAnchor.gameObject);
		iTween.Stop (rotAnimAnchor.gameObject);
		iTween.Stop (yAnimAnchor.gameObject);

		// The effect copies targetAnchor's world position, rotation and lossyScale, so it matches
		// the target's on-screen size.
		GameObject brokePtc = Instantiate (explodeFXPrefab);
		brokePtc.transform.position = targetAnchor.position;
		brokePtc.transform.rotation = targetAnchor.rotation;
		brokePtc.transform.localScale = targetAnchor.lossyScale;
		DCUtility.soundPopAtOrigin("bonusBreak", false);

		targetState = TargetState.Break;
		targetStateTab.TabSelect(1);
	}

	public void TargetBreakDown()
	{
		// Ready is still non-Hide, so the slot stays taken until InitTarget.
		targetState = TargetState.Ready;
		iTween.MoveTo(yAnimAnchor.gameObject, iTween.Hash("islocal", true,
			"y", yHidePos,
			"time", 0.3f,
			"easetype", iTween.EaseType.easeOutSine,
			"onCompleteTarget", gameObject,
			"onComplete", "TargetBreakDownEnd"));
	}

	private void TargetBreakDownEnd()
	{
		fsm.SendEvent("END");
	}

	void Update()
	{
		// Clearing targetEndTime makes "TIMEOUT" fire once. If the FSM is not in "move" when time
		// runs out, the check waits until it is.
		if(targetEndTime > 0 && Time.time > targetEndTime && fsm.ActiveStateName == "move"){
			targetEndTime = 0;
			fsm.SendEvent("TIMEOUT");
		}
	}

	public void OnMouseDown()
	{	
		// Sent on any click, whatever the state.
		fsm.SendEvent("BREAK");
	}

	public enum TargetState{
		Hide,
		Ready,
		Active,
		Break,
	}

}
