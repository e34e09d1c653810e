/*
 * Turns touch input into aiming for four game styles. Start subscribes the touch handlers, which
 * record where a touch began and where it has been dragged, and set isMove; the SubGameControl
 * state decides what each touch may do. Update then either rotates the first character object
 * (AirGun) or eases a crosshair anchor toward an offset (ShotGun, AirPistol, Bonus), adds a cosine
 * sway scaled by breathRank, and clamps the result to limitMoveArea. On release, AirGun, ShotGun
 * and AirPistol treat a hold shorter than 0.5 s as a reload instead of a shot. The area arrays
 * must be filled through the setters before touches arrive.
 */
using UnityEngine;

public class GunControl : MonoBehaviour {

	public static GunControl Instance; 

	public DCGameStyle gameStyle;

	private TrackingAimPoint circleAimPoint;

	/// <summary>
	/// limitArea[0] holds the minimum x and maximum y, and limitArea[1] holds the maximum x and
	/// minimum y, as StartTouch reads them.
	/// </summary>
	private Vector2[] limitArea = new Vector2[2];
	/// <summary>
	/// Only the y values are read: allArea[0].y is the upper bound and allArea[1].y the lower bound
	/// of the accepted touch band.
	/// </summary>
	private Vector2[] allArea = new Vector2[2];
	/// <summary>
	/// Same corner layout as limitArea; ChangePosition clamps crosshair positions to it.
	/// </summary>
	private Vector2[] limitMoveArea = new Vector2[2];

	/// <summary>
	/// Helper transform placed at the character's position; it looks at the target so its yaw can
	/// be copied to the character.
	/// </summary>
	private Transform shotgunClone;

	private Vector2 gunFirstPos;
	private Vector2 gunDragPos;
	private Vector2 gunSecondPos;

	public float shotgunSpeed;

	private Vector3 angularDir;
	private Vector3 angular;
	public float angularSpeed;



	private bool isMove;
	private bool isReady;

	float reloadTime;
	Vector2 gunBreath;
	Vector3 airBreath;


	/// <summary>
	/// Sway multiplier equal to 1 minus the equipped Stability option. For example, stability 0.3
	/// gives 0.7, and stability 1 removes sway entirely.
	/// </summary>
	float breathRank;

	float index1;
	float index2;
	Vector2 dragOffset;
	Vector2 aimTargetPos;


    /// <summary>
    /// Rotation lerp rate: each aim start sets it to 5, and CamSpeed lowers it by elapsed time
    /// until it is no longer above 1.
    /// </summary>
    float camSpeed;    

	void Awake() {
		GunControl.Instance = this;
	}
	// Use this for initialization
	void Start () {
		// TouchHandler.Instance must exist before this Start runs.
		TouchHandler.Instance.OnTouchBegin.OnAction += StartTouch;
		TouchHandler.Instance.OnTouchMove.OnAction += DragTouch;
		TouchHandler.Instance.OnTouchEnd.OnAction += EndTouch;


		airBreath = Vector3.zero;
		gunBreath = Vector2.zero;
		breathRank = 1.0f - DataClass.Instance.userData.GetEquippedItemOptionOf(ItemOption.OptionType.Stability);

		// Only ShotGun gets the dummy transform. AirGun gets neither object, so circleAimPoint
		// stays null in that style.
		if (gameStyle == DCGameStyle.ShotGun) {
			circleAimPoint = GameObjectProvider.Instance.GetObject ("Hairs").GetComponent<TrackingAimPoint> ();
			shotgunClone = new GameObject ("shotgunDummy").transform;

			shotgunClone.position = DataClass.Instance.gameData.current1stCharObj.transform.position;
		} else if (gameStyle == DCGameStyle.Bonus || gameStyle == DCGameStyle.AirPistol) {
			circleAimPoint = GameObjectProvider.Instance.GetObject ("Hairs").GetComponent<TrackingAimPoint> ();
		}
	}
	
	// Update is called once per frame
	void Update () {

		switch(gameStyle) {
		case DCGameStyle.AirGun:
			
			if (isMove) {
				reloadTime += Time.deltaTime;
				// Pitch sway of ±0.05 degrees that cycles every 2π seconds of hold time.
				airBreath.x = 0.05f * Mathf.Cos (reloadTime);
			
				// Vertical drag drives pitch (x) and horizontal drag drives yaw (y). The rate
				// scales with the distance from the touch start, so holding still away from the
				// start keeps turning the gun. Example: a 100 px drag to the right with
				// angularSpeed 0.01, sensitivity 1 and dt 0.016 adds 0.016 degrees of yaw per
				// frame.
				angularDir = new Vector3 (gunFirstPos.y - gunDragPos.y, gunDragPos.x - gunFirstPos.x, 0) * angularSpeed * Time.deltaTime * SettingData.Instance.sensitive;
				angular += angularDir;
				// Accumulated rotation is clamped to pitch -1.6..8 and yaw -0.5..0.5 degrees.
				if (angular.x > 8.0f) {
					angular.x = 8.0f;
				} else if (angular.x < -1.6f) {
					angular.x = -1.6f;
				}

				if (angular.y > 0.5f) {
					angular.y = 0.5f;
				} else if (angular.y < -0.5f) {
					angular.y = -0.5f;
				}


				// Sway is added to the transform after assigning the clamped angle, so it never
				// builds up inside angular.
				DataClass.Instance.gameData.current1stCharObj.transform.localEulerAngles = angular;
				DataClass.Instance.gameData.current1stCharObj.transform.localEulerAngles += airBreath * breathRank;
			
			
			} else {
				// After release, isReady lets the rotation ease back to rest at rate 10*dt.
				if (isReady) {
					DataClass.Instance.gameData.current1stCharObj.transform.localRotation = Quaternion.Lerp (DataClass.Instance.gameData.current1stCharObj.transform.localRotation, Quaternion.identity, 10f * Time.deltaTime);
				}
			}
			break;
		case DCGameStyle.ShotGun:
		
			if (isMove) {

				reloadTime += Time.deltaTime;
				// Vertical crosshair sway with amplitude 5 and a frequency of 3 rad/s of hold
				// time.
				gunBreath = new Vector2 (0, 5f*Mathf.Cos (3f*reloadTime));


				// Target = gunSecondPos plus the scaled drag from the touch start. gunSecondPos is
				// zero for the first shot and keeps the first shot's offset during clayShooting2.
				dragOffset = ( gunDragPos - gunFirstPos ) * shotgunSpeed * SettingData.Instance.sensitive;
				aimTargetPos = gunSecondPos + dragOffset;

				// A lerp factor of 10*dt is about 0.17 per frame at 60 fps, so the crosshair
				// trails the finger smoothly.
				circleAimPoint.anchor.anchoredPosition = Vector2.Lerp (circleAimPoint.anchor.anchoredPosition , aimTargetPos , 10f*Time.deltaTime);

				circleAimPoint.anchor.anchoredPosition += gunBreath * breathRank;

				// Sway is applied before clamping, so the final position stays inside
				// limitMoveArea.
				Vector2 currentPos = circleAimPoint.anchor.anchoredPosition;	
				ChangePosition (ref currentPos);
				circleAimPoint.anchor.anchoredPosition = currentPos;

				if (CurrentTargetObj () != null) {
					// The dummy's yaw toward the first non-null target is wrapped and halved, so
					// the character turns only half way toward the target.
					shotgunClone.LookAt (CurrentTargetObj ().transform);
					shotgunClone.localEulerAngles = new Vector3 (0, HarfAngle (shotgunClone.localEulerAngles.y), 0);
					// CamSpeed lowers camSpeed each time it is called here, so the turn slows as
					// the aim is held.
					DataClass.Instance.gameData.current1stCharObj.transform.localRotation = Quaternion.Lerp (DataClass.Instance.gameData.current1stCharObj.transform.localRotation , shotgunClone.localRotation, CamSpeed()*Time.deltaTime);
				}
			} else {
				if (isReady) {
					circleAimPoint.anchor.anchoredPosition = Vector2.Lerp (circleAimPoint.anchor.anchoredPosition, Vector2.zero, 10f * Time.deltaTime);
                    
					DataClass.Instance.gameData.current1stCharObj.transform.localRotation = Quaternion.Lerp (DataClass.Instance.gameData.current1stCharObj.transform.localRotation , Quaternion.identity, 10f*Time.deltaTime);
				}
			}
			break;

		case DCGameStyle.AirPistol:
			if (isMove) {
				reloadTime += Time.deltaTime;
				// AirPistol sway is gentler: amplitude 3 and a frequency of 2 rad/s.
				gunBreath = new Vector2 (0, 3f*Mathf.Cos (2f*reloadTime));
				dragOffset = ( gunDragPos - gunFirstPos ) * shotgunSpeed * SettingData.Instance.sensitive;
				aimTargetPos = gunSecondPos + dragOffset;

				circleAimPoint.anchor.anchoredPosition = Vector2.Lerp (circleAimPoint.anchor.anchoredPosition , aimTargetPos , 10f*Time.deltaTime);

				circleAimPoint.anchor.anchoredPosition += gunBreath * breathRank;

				Vector2 currentPos = circleAimPoint.anchor.anchoredPosition;	
				ChangePosition (ref currentPos);
				circleAimPoint.anchor.anchoredPosition = currentPos;
			} else {
				if (isReady) {
					circleAimPoint.anchor.anchoredPosition = Vector2.Lerp (circleAimPoint.anchor.anchoredPosition, Vector2.zero, 10f * Time.deltaTime);
				}
			}
			break;

		case DCGameStyle.Bonus:


            // Bonus aiming adds no sway and does not track hold time.
            if (isMove) {
				dragOffset = ( gunDragPos - gunFirstPos ) * shotgunSpeed * SettingData.Instance.sensitive;
				aimTargetPos = gunSecondPos + dragOffset;

				circleAimPoint.anchor.anchoredPosition = Vector2.Lerp (circleAimPoint.anchor.anchoredPosition , aimTargetPos , 10f*Time.deltaTime);

				Vector2 currentPos = circleAimPoint.anchor.anchoredPosition;	
				ChangePosition (ref currentPos);
				circleAimPoint.anchor.anchoredPosition = currentPos;
			
			} else {
				if (isReady) {
					circleAimPoint.anchor.anchoredPosition = Vector2.Lerp (circleAimPoint.anchor.anchoredPosition, Vector2.zero, 10f * Time.deltaTime);
				}
			}
			break;

		}
	}

	GameObject CurrentTargetObj() {
		// Only indices 0 and 1 of currentTargetObj are checked; the first non-null one is
		// returned.
		for (int i = 0; i < 2; i++) {
			if (DataClass.Instance.gameData.currentTargetObj[i] != null) {
				return DataClass.Instance.gameData.currentTargetObj[i];
			}
		}
		return null;
	}


	/// <summary>
	/// Wraps the angle once into -180..180 and then halves it. For example, 350 becomes -10 and
	/// then -5. An input outside -540..540 would not be fully wrapped.
	/// </summary>
	float HarfAngle(float angle) {
		if (angle > 180) {
			angle -= 360;
		} else if (angle < -180) {
			angle +=  360;
		}
		angle *= 0.5f;

		return angle;
	}

    float CamSpeed()
    {
        // From 5 the value drops by dt per call until it is no longer above 1. For example, 1.01 -
        // 0.016 stops at 0.994.
        if (camSpeed > 1.0f)
        {
            camSpeed -= Time.deltaTime;
        }
        return camSpeed;
    }

	/// <summary>
	/// Copies the first two entries, so pos needs at least two elements.
	/// </summary>
	public void SetLimitArea(Vector2[] pos) {
		limitArea[0] = pos[0];
		limitArea[1] = pos[1];
	}

	/// <summary>
	/// id must be 0 or 1, the only indices of allArea; the same holds for SetlimitMoveArea.
	/// </summary>
	public void SetLimitAllArea(int id, Vector2 pos) {
		allArea [id] = pos; 	
	}

	public void SetlimitMoveArea(int id, Vector2 pos) {
		limitMoveArea [id] = pos;
	}

	/// <summary>
	/// The crosshair reset depends on the selected game mode, not on gameStyle, and runs only for
	/// ShotGun.
	/// </summary>
	public void InitAim() {
		isMove = false;
		DataClass.Instance.gameData.current1stCharObj.transform.localEulerAngles = Vector3.zero;
		if(DataClass.Instance.gameData.selectedGameMode == DCGameMode.ShotGun) {
			circleAimPoint.ResetPosition();
		}
	}

	/// <summary>
	/// Setting isReady makes Update ease the aim back to rest while no touch is active.
	/// </summary>
	public void ResetGun() {
		isMove = false;
		isReady = true;
	}

	void StartTouch(Vector2 pos) {

		// Touches are ignored while the exit or boost menu is open; DragTouch and EndTouch check
		// only the exit menu.
		if (GameControl.Instance.exitMenuIsPop || GameControl.Instance.boostMenuIsPop) return;

		switch (gameStyle) {
		case DCGameStyle.Bonus:
		case DCGameStyle.AirPistol:
			if (SubGameControl.Instance.fsm.ActiveStateName.Equals ("aim-ready")) {
				// In aim-ready a touch must start inside limitArea; during aim only the vertical
				// band of allArea is checked.
				if (pos.x > limitArea [1].x || pos.x < limitArea [0].x || pos.y > limitArea [0].y || pos.y < limitArea [1].y) {
					return;
				}
			} else if (SubGameControl.Instance.fsm.ActiveStateName.Equals ("aim")) {
				if (pos.y > allArea [0].y || pos.y < allArea [1].y ) {
					return;
				}
			}
			break;
		
		case DCGameStyle.AirGun:
				if (pos.x > limitArea [1].x || pos.x < limitArea [0].x || pos.y > limitArea [0].y || pos.y < limitArea [1].y) {
					return;
				}
				break;	
		case DCGameStyle.ShotGun:
			if (SubGameControl.Instance.fsm.ActiveStateName.Equals ("aim-ready")) {
				if (pos.x > limitArea [1].x || pos.x < limitArea [0].x || pos.y > limitArea [0].y || pos.y < limitArea [1].y) {
					return;
				}
			} else if (SubGameControl.Instance.fsm.ActiveStateName.Equals ("clayShooting1") || SubGameControl.Instance.fsm.ActiveStateName.Equals ("clayShooting2")) {
				if (pos.y > allArea [0].y || pos.y < allArea [1].y ) {
					return;
				}
			}
			break;
		}
	
		// Only touches that passed the checks above reach here. aim-ready starts a fresh aim: zero
		// offset, camSpeed 5, hold time 0, and AIMSTART is sent. A touch during aim continues from
		// gunSecondPos without resetting hold time.
		switch(gameStyle) {
		case DCGameStyle.Bonus:
		case DCGameStyle.AirPistol:
			if (SubGameControl.Instance.fsm.ActiveStateName.Equals ("aim-ready")) {
				gunFirstPos = pos;
				gunDragPos = pos;
				gunSecondPos = Vector2.zero;
				isMove = true;
				angular = Vector3.zero;
				isReady = false;

				camSpeed = 5.0f;
				reloadTime = 0f;
				SubGameControl.Instance.fsm.SendEvent("AIMSTART");
			} else if (SubGameControl.Instance.fsm.ActiveStateName.Equals ("aim")) {
				gunFirstPos = pos;
				gunDragPos = pos;
				isMove = true;
				angular = Vector3.zero;
				isReady = false;
			}
			break;
		case DCGameStyle.AirGun:
			
				if (SubGameControl.Instance.fsm.ActiveStateName.Equals ("aim-ready")) {
					gunFirstPos = pos;
					gunDragPos = pos;
					gunSecondPos = Vector2.zero;
					isMove = true;
					// The AirGun aim starts from a small random pitch of 0..0.3 and yaw of ±0.15
					// degrees.
					angular = new Vector3 (Random.Range (0.0f, 0.3f), Random.Range (-0.15f, 0.15f), 0);
					isReady = false;

					camSpeed = 5.0f;
					reloadTime = 0f;
					SubGameControl.Instance.fsm.SendEvent("AIMSTART");
				}
			break;
		case DCGameStyle.ShotGun:
			if (SubGameControl.Instance.fsm.ActiveStateName.Equals ("aim-ready")) {
                    gunFirstPos = pos;
                    gunDragPos = pos;
                    gunSecondPos = Vector2.zero;
                    isMove = true;
                    angular = Vector3.zero;
                    isReady = false;

                    camSpeed = 5.0f;
				    reloadTime = 0f;
				    SubGameControl.Instance.fsm.SendEvent("AIMSTART");
				
			} else if (SubGameControl.Instance.fsm.ActiveStateName.Equals ("clayShooting1")) {
				gunFirstPos = pos;
				gunDragPos = pos;
				gunSecondPos = Vector2.zero;
				isMove = true;
				angular = Vector3.zero;
				isReady = false;

				camSpeed = 5.0f;
			}  else if (SubGameControl.Instance.fsm.ActiveStateName.Equals ("clayShooting2")) {
				gunFirstPos = pos;
				gunDragPos = pos;
				isMove = true;
				angular = Vector3.zero;
				isReady = false;
			}
			break;
		}
	}

		
	void DragTouch(Vector2 pos) {

        if (GameControl.Instance.exitMenuIsPop) return;

        if (isMove) {
			// The drag point updates only in aiming states; in aim-ready only the start point is
			// recorded.
			if (SubGameControl.Instance.fsm.ActiveStateName.Equals ("aim")
                || SubGameControl.Instance.fsm.ActiveStateName.Equals("clayShooting1")
                || SubGameControl.Instance.fsm.ActiveStateName.Equals("clayShooting2"))
            {
				gunDragPos = pos;
			}
		}
	}
	void EndTouch(Vector2 pos) {

		if (GameControl.Instance.exitMenuIsPop) return;

		switch(gameStyle) {
		case DCGameStyle.Bonus:

			if (isMove) {
				if (SubGameControl.Instance.fsm.ActiveStateName.Equals ("aim")) {
					isMove = false;
					// Bonus adds to the offset, so each shot continues from where the previous one
					// ended, clamped to the move area.
					gunSecondPos += ( gunDragPos - gunFirstPos ) * shotgunSpeed * SettingData.Instance.sensitive;

					ChangePosition (ref gunSecondPos);
					SubGameControl.Instance.GameFire ();
				}
			}
		
			break;
		case DCGameStyle.AirGun:
			if (isMove) {
				if (SubGameControl.Instance.fsm.ActiveStateName.Equals ("aim")) {
					isMove = false;
					isReady = true;

					// A release less than 0.5 s after the aim started counts as a reload: the
					// state moves to RELOAD, the targets stop, and the time-limit UI, if present,
					// is flagged.
					if (reloadTime < 0.5f) {
						SubGameControl.Instance.fsm.SendEvent("RELOAD");
						SubGameControl.Instance.TargetAirSTOP();
                        GameObject timeLimitUIObj = GameObjectProvider.Instance.GetObject("timeLimit");
                        if(timeLimitUIObj) timeLimitUIObj.GetComponent <TimeLimitUI>().isReload = true;
					} else {
						SubGameControl.Instance.GameFire ();	
					}
				}																				
			}

			break;	
		case DCGameStyle.ShotGun:
			if (isMove) {
                if (SubGameControl.Instance.fsm.ActiveStateName.Equals("clayShooting1") || SubGameControl.Instance.fsm.ActiveStateName.Equals("clayShooting2")) {
					isMove = false;

					// On reload the launcher stops. On a shot, gunSecondPos is replaced with the
					// current drag offset, which clayShooting2 then aims from.
					if (reloadTime < 0.5f) {
						isReady = true;
						TargetLauncherControl.Instance.StopFire();
						SubGameControl.Instance.fsm.SendEvent("RELOAD");
                        GameObject timeLimitUIObj = GameObjectProvider.Instance.GetObject("timeLimit");
                        if (timeLimitUIObj) timeLimitUIObj.GetComponent<TimeLimitUI>().isReload = true;
                    } else {
						gunSecondPos = ( gunDragPos - gunFirstPos ) * shotgunSpeed * SettingData.Instance.sensitive;

						ChangePosition (ref gunSecondPos);
						SubGameControl.Instance.GameFire ();
					}
				}

			}
			break;
		case DCGameStyle.AirPistol:

			if (isMove) {
				if (SubGameControl.Instance.fsm.ActiveStateName.Equals ("aim")) {
					isMove = false;
					isReady = true;
					if (reloadTime < 0.5f) {
						SubGameControl.Instance.fsm.SendEvent("RELOAD");
						SubGameControl.Instance.TargetAirSTOP();
                        GameObject timeLimitUIObj = GameObjectProvider.Instance.GetObject("timeLimit");
                        if (timeLimitUIObj) timeLimitUIObj.GetComponent<TimeLimitUI>().isReload = true;
					} else {
						SubGameControl.Instance.GameFire ();
					}
				}
			}
			break; 
		}
	}
	/// <summary>
	/// Clamps x to limitMoveArea[0].x..[1].x and y to [1].y..[0].y. For example, with corners
	/// (-200,150) and (200,-150), (250,-180) becomes (200,-150).
	/// </summary>
	void ChangePosition(ref Vector2 pos) {
		if (pos.x < limitMoveArea[0].x) {
			pos.x = limitMoveArea[0].x;
		} else if (pos.x > limitMoveArea[1].x) {
			pos.x =limitMoveArea[1].x;
		}

		if (pos.y < limitMoveArea[1].y) {
			pos.y = limitMoveArea[1].y;
		} else if (pos.y > limitMoveArea[0].y) {
			pos.y = limitMoveArea[0].y;
		}
	}
}
