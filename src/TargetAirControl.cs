/*
 * Drives one air-gun target. On enable it subscribes to boost and mission events, sizes the target
 * from season, stage number and zoom boost, and sets or hides the score highlight ring for
 * SpecScore missions. TargetInit, TargetSetMode, TargetMove, TargetEnd and TargetReturn step
 * targetState. Update moves the x and y anchors only while that state is Active. Clicks become FSM
 * events chosen by the FSM's current state name, and the return tween reports back with "END".
 */
using UnityEngine;

public class TargetAirControl : MonoBehaviour {

	public AnimationCurve		easeCurve;
	public TargetState targetState;
	public PlayMakerFSM			fsm;
	public CircleHighlight highlightTarget;

	public Transform			xMoveAnchor;
	public Transform			yMoveAnchor;
	public Transform			scaleAnchor;

	private bool				isMoveAnim;
	private bool				isYMoveAnim;

	private float				xSpeed;
	private float				ySpeed;

	public float				xAnimOffset = 0.5f;
	private float				xAnimTarget;
	public float				yStandardPos = 1.6f;
	public float				yAnimOffsetBottom = 1.0f;
	private float				yAnimTarget;

	private StageData			stageData;

	void OnEnable()
	{
		// Skips setup until the data singleton exists and the game has started. OnDisable uses the
		// same guard, so subscribing and unsubscribing stay paired.
		if (DataClass.Instance == null || !StartFlag.isStart)
			return;

		DataClass.Instance.gameData.OnBoostLevelChange.OnAction += UpdateTargetScale;
		DataClass.Instance.OnMissionDataChange.OnAction += UpdateMissionUI;

		// 확대 경 부스트 체크
		UpdateTargetScale("zoom", DataClass.Instance.gameData.GetBoostLevel("zoom"));

		// The ring is kept only in single games with stage type 0. For a SpecScore mission, a
		// cleared one hides the ring; otherwise the ring is set to missionValue - 1, so a value of
		// 8 calls UpdateCircle(7).
		if ((DataClass.Instance.gameData.gameType == GameData.GameType.singleGame) && DataClass.Instance.GetStageType () == 0) {
			stageData = DataClass.Instance.gameData.currentStageData;

			for (int i = 0; i < stageData.missionList.Count; i++) {
				if (stageData.missionList [i].missionType == MissionData.MissionType.SpecScore) {
					if (stageData.missionClearFlag[i] == true) {
						highlightTarget.gameObject.SetActive (false);
					} else {
						highlightTarget.UpdateCircle (stageData.missionList[i].missionValue - 1);
					}
				}
			}
		} else {
			highlightTarget.gameObject.SetActive (false);
		}
	}

	void OnDisable()
	{
		if (DataClass.Instance == null || !StartFlag.isStart)
				return;

		DataClass.Instance.gameData.OnBoostLevelChange.OnAction -= UpdateTargetScale;
		DataClass.Instance.OnMissionDataChange.OnAction -= UpdateMissionUI;
	}

	private float GetTargetSize()
	{
		var gameData = DataClass.Instance.gameData;
		// Shrinks with season and stage. For example, season 2 and stage 50 give 1 - (0.14 + 0.11)
		// = 0.75.
		return 1f - ((gameData.selectedSeason * 0.07f) + ((gameData.currentStageData.stageNum / 100f) * 0.22f));
	}

	private void UpdateMissionUI()
	{
		// stageData is set in OnEnable only on the single-game path, so it is fetched here when
		// missing. This path can hide the ring but never shows it again.
		if (stageData == null) {
			stageData = DataClass.Instance.gameData.currentStageData;
		}

		for (int i = 0; i < stageData.missionList.Count; i++) {
			if (stageData.missionList [i].missionType == MissionData.MissionType.SpecScore && stageData.missionClearFlag[i] == true) {
				highlightTarget.gameObject.SetActive (false);
			}
		}
	}

	private void UpdateTargetScale (string boostId, int level)
	{
		// Only the zoom boost reacts. rate is 1 at level 0, else 1 + boostValue[level-1]/100. With
		// size 0.75 and boostValue 20, the scale is 0.75 × 1.2 × 1.5 = 1.35. SetTarget then
		// remeasures the ring distance, since scaling moves the score points.
		if (boostId == "zoom") {
			BoostStatic boostData = BoostStatic.dict[boostId];

			float rate = 1f + (level == 0 ? 0f : boostData.boostValue[level - 1]/100f);

			scaleAnchor.localScale = Vector3.one * GetTargetSize() * rate * 1.5f;
			scaleAnchor.GetComponent<TargetScore>().SetTarget();
		}
	}

	public bool IsActiveTarget ()
	{
		return (targetState == TargetState.Active);
	}

	public void TargetInit()
	{
		targetState = TargetState.Ready;

		// Stopping the tweens before resetting positions keeps a running tween from dragging the
		// anchors away again.
		iTween.Stop(xMoveAnchor.gameObject);
		iTween.Stop(yMoveAnchor.gameObject);

		xMoveAnchor.localPosition = Vector3.zero;
		yMoveAnchor.localPosition = new Vector3(0f, yStandardPos, 0f);
	}

	public void TargetSetMode()
	{
		// The last digit of stageNum picks the motion pattern and the tens digit the level. Stage
		// 37 gives pattern 7 with both axes. Level 3 maps to 3/9, so speed = 0.02 × 0.333 + 0.02 ≈
		// 0.0267. Any other last digit leaves the flags and speeds as they were last set.
		int movePattern = DataClass.Instance.gameData.currentStageData.stageNum % 10;
		int level = DataClass.Instance.gameData.currentStageData.stageNum / 10;

		switch(movePattern){
			case 2:
				isMoveAnim = false;
				isYMoveAnim = true;
				ySpeed = Mathf.InverseLerp(0f, 9f, level) * 0.02f + 0.02f;
				break;
			case 5:
				isMoveAnim = true;
				isYMoveAnim = false;
				xSpeed = Mathf.InverseLerp(0f, 9f, level) * 0.02f + 0.02f;
				break;
			case 7:
				isMoveAnim = true;
				isYMoveAnim = true;
				xSpeed = Mathf.InverseLerp(0f, 9f, level) * 0.02f + 0.02f;
				ySpeed = Mathf.InverseLerp(0f, 9f, level) * 0.02f + 0.02f;
				break;
		}

		// x starts toward a random side, ±xAnimOffset. y first heads to yAnimOffsetBottom.
		xAnimTarget = xAnimOffset * ((Random.Range(0, 100) >= 50) ? -1 : 1);
		yAnimTarget = yAnimOffsetBottom;
	}

	public void TargetMove()
	{
		targetState = TargetState.Active;
	}

	public void TargetEnd()
	{
		targetState = TargetState.End;

		// Freezes the anchors where they are when the target ends.
		iTween.Stop(xMoveAnchor.gameObject);
		iTween.Stop(yMoveAnchor.gameObject);
	}

	public void TargetReturn()
	{
		targetState = TargetState.Return;
		// Both anchors go back to rest in 0.2 s. Only the x tween carries the completion callback,
		// so "END" is sent once.
		iTween.MoveTo(xMoveAnchor.gameObject, iTween.Hash("isLocal", true, "x", 0,
															"time", 0.2f,
															"easeType", iTween.EaseType.linear,
															"oncompletetarget", gameObject,
															"oncomplete", "TargetReturnEnd"));

		iTween.MoveTo(yMoveAnchor.gameObject, iTween.Hash("isLocal", true, "y", yStandardPos,
															"time", 0.2f,
															"easeType", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
		if(targetState != TargetState.Active)
			return;

		if(isMoveAnim){
			// This is a ping-pong on x. The anchor steps toward xAnimTarget, and the target's sign
			// flips once it is reached or passed. progress is 0 at the destination and 1 at the
			// opposite edge, so easeCurve shapes the speed along the sweep.
			if (xMoveAnchor.localPosition.x < xAnimTarget) {
				var progress = Mathf.InverseLerp(xAnimTarget, 0 - xAnimTarget, xMoveAnchor.localPosition.x);
				xMoveAnchor.localPosition = new Vector3(xMoveAnchor.localPosition.x + (xSpeed * Time.deltaTime * easeCurve.Evaluate(progress)), 0, 0);
				if(xMoveAnchor.localPosition.x >= xAnimTarget){
					xAnimTarget = 0 - xAnimTarget;
				}
			} else if(xMoveAnchor.localPosition.x > xAnimTarget){
				var progress = Mathf.InverseLerp(xAnimTarget, 0 - xAnimTarget, xMoveAnchor.localPosition.x);
				xMoveAnchor.localPosition = new Vector3(xMoveAnchor.localPosition.x - (xSpeed * Time.deltaTime * easeCurve.Evaluate(progress)), 0, 0);
				if(xMoveAnchor.localPosition.x <= xAnimTarget){
					xAnimTarget = 0 - xAnimTarget;
				}
			}
		}

		// y swings between yStandardPos and yAnimOffsetBottom. With the defaults (1.6 and 1.0),
		// the anchor first moves down from 1.6. At ≤ 1.0 the target becomes 1.6, and at ≥ 1.6 it
		// goes back to the bottom. progress is 0 at the standard height and 1 at the bottom.
		if(isYMoveAnim){
			if (yMoveAnchor.localPosition.y < yAnimTarget) {
				var progress = Mathf.InverseLerp(yStandardPos, yAnimOffsetBottom, yMoveAnchor.localPosition.y);
				yMoveAnchor.localPosition = new Vector3(0, yMoveAnchor.localPosition.y + (ySpeed * Time.deltaTime * easeCurve.Evaluate(progress)), 0);
				if(yMoveAnchor.localPosition.y >= yAnimTarget){
					yAnimTarget = yAnimOffsetBottom;
				}
			} else if(yMoveAnchor.localPosition.y > yAnimTarget){
				var progress = Mathf.InverseLerp(yStandardPos, yAnimOffsetBottom, yMoveAnchor.localPosition.y);
				yMoveAnchor.localPosition = new Vector3(0, yMoveAnchor.localPosition.y - (ySpeed * Time.deltaTime * easeCurve.Evaluate(progress)), 0);
				if(yMoveAnchor.localPosition.y <= yAnimTarget){
					yAnimTarget = yStandardPos;
				}
			}
		}

	}

	private void TargetReturnEnd()
	{
		fsm.SendEvent("END");
	}

	void OnMouseDown()
	{	
		// end maps to NEXT, move to SHOT and waitForStart to START.
		if(fsm.ActiveStateName == "end"){
			fsm.SendEvent("NEXT");
		}
		if (fsm.ActiveStateName == "move") {
			fsm.SendEvent("SHOT");
		}

		if (fsm.ActiveStateName == "waitForStart") {
			fsm.SendEvent ("START");
		}
	}

	/// <summary>
	/// Ready after init, Active while moving, End once stopped, Return while tweening back.
	/// </summary>
	public enum TargetState{
		Ready,
		Active,
		End,
		Return,
	}
}
