/*
 * Carries out the actions a PlayMaker FSM calls during a shooting round, keeping shared state in
 * DataClass.Instance.gameData. GameInit and the mode-specific GameInit methods spawn the
 * third-person and first-person characters and the targets. Later calls such as SetCharMode and
 * the animation helpers need those objects, so a GameInit method must run first. On a shot,
 * GameFire calls CheckHitTarget for a score, stores it, sends it to Firebase in live VS games and
 * fires FIRE back into the FSM. PointPop then shows the score. OnApplicationPause and
 * PopInGamePause handle resuming from the background.
 */
using UnityEngine;

public class SubGameControl : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static SubGameControl Instance;

	public PlayMakerFSM fsm;

	void Awake()
	{
		Instance = this;
	}

	public void BGTrackLoaded()
	{
		fsm.SendEvent("BG_LOADED");
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Runs only on resume, and not while time is already stopped. A non-random VS game cannot
		// simply pause, so it gets a no-connection dialog instead of the pause screen.
		if(pauseStatus) return;

		if(Time.timeScale <= 0) return;

		if(DataClass.Instance.gameData.gameType == GameData.GameType.vsGame
			&& DataClass.Instance.gameData.isRandomBattleMode == false) {
			Dialogue dlg = PrefabProvider.Instance.InstancePrefab ("dlg", null, "UIAnchorOver").GetComponent<Dialogue>();
			dlg.Init(
				string.Empty,
				null, 
				Localization.Get ("noConnect"),
				Localization.Get ("ok"), 
				null, 
				delegate(int selectOption) {
					// Selection 1 leaves the game through GameControl's FSM. Other selections do
					// nothing.
					if(selectOption == 1) {
						GameControl.Instance.fsm.SendEvent("EXIT_GAME");		
					}
				},
				false, 
				null,
				null
			);
		} else {
			if(DataClass.Instance.isGameEnd == false) {
				PopInGamePause();
			}
		}
	}

	public void PopInGamePause(bool toggle = false)
	{		
		string state = fsm.ActiveStateName;

		// The pause screen is not opened on result states. IndexOf matches any state whose name
		// contains finalResult.
		if(state == "win" 
			|| state == "lose"
			|| state == "qualifyResult"
			|| state == "vsResult"
			|| state.IndexOf("finalResult") >= 0
			|| state == "bonusResult") {
			return;
		}

		GameObject pauseObj = GameObjectProvider.Instance.GetObject("gamePause");
		if(pauseObj != null) {
			// With toggle set, a pause screen that is already showing is closed. Otherwise it is
			// started up, even if it is already active.
			if(pauseObj.activeSelf && toggle) {
				GameObjectProvider.Instance.QuitObject(pauseObj);
			} else {
				GameObjectProvider.Instance.StartupObject(pauseObj);
			}
		}
	}

	/// <summary>
	/// Places the selected mode's third-person and first-person character prefabs at the field
	/// points, caches their CharOutfit components and shows the third-person view. The target
	/// launcher is set up only if one exists in the scene.
	/// </summary>
	void GameInit()
	{
		GameData gameData = DataClass.Instance.gameData;

		GameObject charObj = AppData.Instance.GetCharObj(gameData.selectedGameMode);
		GameObject char1stObj = AppData.Instance.GetChar1stObj(gameData.selectedGameMode);
		
		gameData.currentCharObj = TransformExtension.FillObject(FieldSpec.Instance.charPoint, charObj, false).gameObject;
		gameData.current1stCharObj = TransformExtension.FillObject(FieldSpec.Instance.chat1stPoint, char1stObj, false).gameObject;

		gameData.currentCharOutfit = gameData.currentCharObj.GetComponent<CharOutfit>();
		gameData.currentChat1stOutfit = gameData.current1stCharObj.GetComponent<CharOutfit>();

		SetCharMode(0);	
		
		if (TargetLauncherControl.Instance != null) {
			TargetLauncherControl.Instance.InitTarget ();
		}
	}

	public void GameInitAirgun()
	{
		GameInit();

		GameData gameData = DataClass.Instance.gameData;

		AppData appData = AppData.Instance;

		gameData.currentTargetObj[0] = TransformExtension.FillObject(FieldSpec.Instance.targetPoint, appData.targetAirgun, false).gameObject;

		// Slot 1 gets the first TargetScore found on or under the spawned target, so the target
		// prefab must contain one.
		gameData.currentTargetObj[1] = gameData.currentTargetObj[0].GetComponentsInChildren<TargetScore>()[0].gameObject;
	}	

	public void GameClayFire(int count)
	{
		TargetLauncherControl.Instance.StartFire(count);
	}

	public void GameInitShotgun()
	{
		GameInit();
	}

	public void GameInitAirpistol()
	{
		GameInit();	

		GameData gameData = DataClass.Instance.gameData;

		AppData appData = AppData.Instance;

		// zoomCam is cleared for this mode. CamZoomIn and CamZoomOut use it directly, so it has to
		// be set again before they are called.
		gameData.zoomCam = null;

		gameData.currentTargetObj[0] = TransformExtension.FillObject(FieldSpec.Instance.targetPoint, appData.targetAirgun, false).gameObject;
		gameData.currentTargetObj[1] = gameData.currentTargetObj[0].GetComponentsInChildren<TargetScore>()[0].gameObject;
	}

	public void GameInitBonus()
	{
		GameInit();
	}

	/// <summary>
	/// Each of these four start methods uses the same sequence: camera -1 on FieldSpec, the
	/// first-person character, and isGameEnd cleared for the new round.
	/// </summary>
	public void QualifyStart()
	{
		FieldSpec.Instance.ActiveFieldCam(-1);
		SetCharMode(1);
		DataClass.Instance.isGameEnd = false;
	}

	public void BonusStart()
	{
		FieldSpec.Instance.ActiveFieldCam(-1);
		SetCharMode(1);
		DataClass.Instance.isGameEnd = false;
	}

	public void FinalStart()
	{
		FieldSpec.Instance.ActiveFieldCam(-1);
		SetCharMode(1);
		DataClass.Instance.isGameEnd = false;
	}

	public void VSStart()
	{
		FieldSpec.Instance.ActiveFieldCam(-1);
		SetCharMode(1);
		DataClass.Instance.isGameEnd = false;
	}

	public void GameStart()
	{

	}
	
	public void GameShotInfo()
	{					
		GunControl.Instance.InitAim();
		FieldSpec.Instance.ActiveFieldCam(-1);
		SetCharMode(1);
		AnimationChar1st("idle", 0.5f);

		// A rival simulation object runs only against a bot or in random battles. Air pistol
		// reuses the air gun simulation.
		if(DataClass.Instance.gameData.gameType == GameData.GameType.vsGame) {
			if(DataClass.Instance.gameData.vsPlayerData.isBot || DataClass.Instance.gameData.isRandomBattleMode) {
				switch(DataClass.Instance.gameData.selectedGameMode) {
				case DCGameMode.AirGun:						
					GameObjectProvider.Instance.StartupObject("simulation-airgunRivalVS");
					break;
				case DCGameMode.ShotGun:						
					GameObjectProvider.Instance.StartupObject("simulation-shotgunRivalVS");
					break;
				case DCGameMode.AirPistol:						
					GameObjectProvider.Instance.StartupObject("simulation-airgunRivalVS");
					break;
				}
			}
		}
	}
	
	public void CamZoomIn()
	{
		DataClass.Instance.gameData.zoomCam.ZoomIn();
	}
		
	public void CamZoomOut()
	{
		DataClass.Instance.gameData.zoomCam.ZoomOut();
	}
			
	public void BonusTargetStart()
	{
		TargetBonusClusterControl.Instance.TargetStart();
	}
			
	public void BonusTargetEnd()
	{
		TargetBonusClusterControl.Instance.TargetStop();
	}

	public void GameAim()
	{
		// Marks play as confirmed and moves gameState to Play if it is not there already, then
		// starts the aim animation.
		DataClass.Instance.gameData.gamePlayIsConfirmed = true;

		if(DataClass.Instance.gameData.gameState != GameData.GameState.Play) {
			DataClass.Instance.gameData.gameState = GameData.GameState.Play;
		}
		AnimationChar1st("aim");	
	}

	public void GameResetGun()
	{
		GunControl.Instance.ResetGun();
	}

	public void GameBonusAim()
	{
		DataClass.Instance.gameData.gamePlayIsConfirmed = true;

		if(DataClass.Instance.gameData.gameState != GameData.GameState.Play) {
			DataClass.Instance.gameData.gameState = GameData.GameState.Play;
		}
		AnimationChar1st("aim-2");	
	}

	public void GameFire()
	{		
		float score = CheckHitTarget();

		DataClass.Instance.gameData.SetPlayerScore(score);

		// The score goes to Firebase only in VS games against a human rival.
		if(DataClass.Instance.gameData.gameType == GameData.GameType.vsGame && !DataClass.Instance.gameData.vsPlayerData.isBot) {
			FirebaseDBManager.Instance.UpdateBattleScore(score, null);
		}

		switch(GunControl.Instance.gameStyle) {
		case DCGameStyle.Bonus:
			AnimationChar1st("shot-2");
			Instance.fsm.SendEvent("FIRE");
			break;
	
		case DCGameStyle.AirGun:		
			AnimationChar1st("shot");

			if(score >= DCConst.airRiflePerfectShot) {
				GameObject perfectShot = GameObjectProvider.Instance.GetObject("perfectShot");
				if(perfectShot != null) {
					// Turning the effect off and on restarts it even if it is still showing from
					// the last shot.
					perfectShot.SetActive(false);
					perfectShot.SetActive(true);
				}
			}

			Instance.fsm.SendEvent("FIRE");
			break;
		case DCGameStyle.ShotGun:
			AnimationChar1st("shot");

			// A shotgun score of 2 comes only from a direct raycast hit in CheckHitTarget.
			// Angle-based hits score 1 and do not show the effect.
			if(score >= 2f) {
				GameObject perfectShot = GameObjectProvider.Instance.GetObject("perfectShot");
				if(perfectShot != null) {
					perfectShot.SetActive(false);
					perfectShot.SetActive(true);
				}
			}

			// noHitCount counts only shotgun misses.
			if(score == 0) {
				DataClass.Instance.gameData.noHitCount++;
			}

			Instance.fsm.SendEvent("FIRE");
			break;
		case DCGameStyle.AirPistol:	
			AnimationChar1st("shot");

			if(score >= 10.5f) {
				GameObject perfectShot = GameObjectProvider.Instance.GetObject("perfectShot");
				if(perfectShot != null) {
					perfectShot.SetActive(false);
					perfectShot.SetActive(true);
				}
			}

			Instance.fsm.SendEvent("FIRE");
			break;
		}
	}
	
	/// <summary>
	/// Returns the shot's score for the current game style, or 0 on a miss. It also returns 0 when
	/// mainCam is null, even for air gun, which aims with scopeCam.
	/// </summary>
	float CheckHitTarget()
	{
		if(DataClass.Instance.gameData.mainCam == null) {
			return 0f;
		}

		switch(GunControl.Instance.gameStyle) {
		case DCGameStyle.AirGun:
			{				
				RaycastHit hit;

				Transform camTransform = DataClass.Instance.gameData.scopeCam.transform;
				
				// Air gun casts a 50-unit ray straight out of the scope camera, and the
				// TargetScore that is hit scores the exact hit point.
				if(Physics.Raycast(camTransform.position, camTransform.forward, out hit, 50)) {
					if(hit.collider.tag.Equals("target")) {
						return hit.collider.GetComponent<TargetScore>().GetScore(hit.point);
					}
				}
			}
			break;	
		case DCGameStyle.AirPistol:
			{
				Vector3 aim = DataClass.Instance.gameData.currentAimpoint1.position;
				Transform camTransform = DataClass.Instance.gameData.mainCam.transform;
				
				RaycastHit hit;

				// Air pistol casts from the main camera through the aim point, not along the
				// camera's forward axis.
				if(Physics.Raycast(camTransform.position, aim - camTransform.position, out hit, 50)) {
					if(hit.collider.tag.Equals("target")) {
						return hit.collider.GetComponent<TargetScore>().GetScore(hit.point);
					}
				}
			}
			break;
		
		case DCGameStyle.Bonus:
			{
				Vector3 aim = DataClass.Instance.gameData.currentAimpoint1.position;
				Transform camTransform = DataClass.Instance.gameData.mainCam.transform;
				
				RaycastHit hit;

				RectTransform rt = GameObject.FindGameObjectWithTag("UICanvas").GetComponent<RectTransform>();

				Vector3 vPort = DataClass.Instance.gameData.mainCam.WorldToViewportPoint(aim);
				// Maps viewport 0..1 to canvas coordinates centred on zero. For a 1920-wide canvas
				// with vPort.x 0.75, this gives 0.75 * 1920 - 960 = 480.
				Vector2 anchoredPos = new Vector2((vPort.x * rt.sizeDelta.x) - (rt.sizeDelta.x * 0.5f), (vPort.y * rt.sizeDelta.y) - (rt.sizeDelta.y * 0.5f));
				// The hit message is spawned before the raycast, so it appears on a hit and on a
				// miss.
				GameObject hitMessageObj = PrefabProvider.Instance.InstancePrefab("bonusHitMessage", null, "UIAnchor");
				if(Physics.Raycast(camTransform.position, aim - camTransform.position, out hit, 50)) {
					if(hit.collider.tag.Equals("target")) {

						hitMessageObj.GetComponent<BonusHitMessageUI>().Init(true, anchoredPos);						
						hit.collider.GetComponent<TriggerLink>().TargetHit();

						return 1f;
					}
				}

				hitMessageObj.GetComponent<BonusHitMessageUI>().Init(false, anchoredPos);
				
				// The heart count is only read here. When it is at 0 or below after a miss,
				// GAMEOVER is sent to the FSM.
				if(DataClass.Instance.gameData.BonusGameHeart <= 0) {
					Instance.fsm.SendEvent("GAMEOVER");
				}
			}
			break;	

		case DCGameStyle.ShotGun:
			{
				Transform camTransform = DataClass.Instance.gameData.mainCam.transform;
				RaycastHit hit;


				Vector3 aim = DataClass.Instance.gameData.currentAimpoint1.position;
				
				if(Physics.Raycast(camTransform.position, aim - camTransform.position, out hit, 50)) {
					if(hit.collider.tag.Equals("target")) {
						hit.collider.GetComponent<TriggerLink>().TargetHit();
						// A direct raycast hit on a clay scores 2. Otherwise, the angle test below
						// can still score 1.
						return 2f;
					}
				}

				int zoomLevel = DataClass.Instance.gameData.GetBoostLevel("zoom");
				float aimMultiplier = 1f;
				if(zoomLevel > 0) {
					BoostStatic bStatic = BoostStatic.dict["zoom"];
					// boostValue is indexed by level minus one as a percentage bonus. For example,
					// level 2 with boostValue[1] = 20 gives a multiplier of 1.2.
					aimMultiplier = (float)(100 + bStatic.boostValue[Mathf.Max(0, zoomLevel - 1)]) * 0.01f;
				}

				// gunRange is in degrees, because Vector3.Angle returns degrees. A barrelScale
				// option of 0.5 gives 3, and with the 1.2 multiplier that becomes 3.6 degrees.
				float gunRange = 2 + 2f * DataClass.Instance.userData.GetEquippedItemOptionOf(ItemOption.OptionType.barrelScale);
				gunRange *= aimMultiplier;
				
				// Slots are checked in order and the first in range is hit, so one shot breaks at
				// most one clay. Until a clay is up, slot 0 holds its launch pad, which never breaks.
				for(int i = 0; i < 2; i++){
					if(DataClass.Instance.gameData.currentTargetObj[i] != null && DataClass.Instance.gameData.currentTargetObj[i].GetComponent<TargetClayMove>() != null) {
						float angle = Vector3.Angle(DataClass.Instance.gameData.currentAimpoint1.position - DataClass.Instance.gameData.mainCam.transform.position, DataClass.Instance.gameData.currentTargetObj[i].transform.position - DataClass.Instance.gameData.mainCam.transform.position);

						if(angle < gunRange) {
							DataClass.Instance.gameData.currentTargetObj[i].GetComponent<TargetClayMove>().HitTarget();
							return 1f;	
						}
					}
				}
			}
			break;	
		}

		return 0f;
	}
	
	public void TargetAirSTART()
	{
		// The TargetAir methods forward FSM events to the TargetAirControl on target slot 0. They
		// also start or stop the scope timer, which Unity's object-to-bool check skips when it is
		// null or destroyed.
		DataClass.Instance.gameData.currentTargetObj[0].GetComponent<TargetAirControl>().fsm.SendEvent("START");

		if(DataClass.Instance.gameData.scopeTime) {
			DataClass.Instance.gameData.scopeTime.StartAim();
		}
	}

	public void TargetAirSTOP()
	{
		if(DataClass.Instance.gameData.scopeTime) {
			DataClass.Instance.gameData.scopeTime.StopAim();
		}
	}
	
	public void TargetAirSHOT()
	{
		DataClass.Instance.gameData.currentTargetObj[0].GetComponent<TargetAirControl>().fsm.SendEvent("SHOT");
		
		if(DataClass.Instance.gameData.scopeTime) {
			DataClass.Instance.gameData.scopeTime.StopAim();
		}
	}

	
	public void TargetAirNEXT()
	{
		DataClass.Instance.gameData.currentTargetObj[0].GetComponent<TargetAirControl>().fsm.SendEvent("NEXT");
	}
	
	public void GameBonusFire()
	{
		AnimationChar1st("shot-2");
	}
	
	void PointPop()
	{
		if(DataClass.Instance.gameData.gameType == GameData.GameType.singleGame) {
				switch(DataClass.Instance.gameData.selectedGameMode) {
				case DCGameMode.AirGun:
					switch(DataClass.Instance.GetStageType()) {
					case 0:
						// Single-game stage type 0 shows the score truncated to int. Type 2 passes the
						// raw score with 150. Other stage types show nothing.
						PoolManagerUtility.Spawn(string.Empty, PrefabProvider.Instance.GetPrefabObject("pointPop"), "UIAnchor").GetComponent<PointPopUI>().Init((int)DataClass.Instance.gameData.lastPlayerScore);
						break;
					case 2:
						PoolManagerUtility.Spawn(string.Empty, PrefabProvider.Instance.GetPrefabObject("pointPop"), "UIAnchor").GetComponent<PointPopUI>().Init(DataClass.Instance.gameData.lastPlayerScore, 150);
						break;
					}
					break;
				case DCGameMode.AirPistol:
					switch(DataClass.Instance.GetStageType()) {
					case 0:
						PoolManagerUtility.Spawn(string.Empty, PrefabProvider.Instance.GetPrefabObject("pointPop"), "UIAnchor").GetComponent<PointPopUI>().Init((int)DataClass.Instance.gameData.lastPlayerScore);
						break;
					case 2:
						PoolManagerUtility.Spawn(string.Empty, PrefabProvider.Instance.GetPrefabObject("pointPop"), "UIAnchor").GetComponent<PointPopUI>().Init(DataClass.Instance.gameData.lastPlayerScore, 150);
						break;
					}
					break;
				}
		} else {
			// Outside single games (VS) only air gun and air pistol pop points. Shotgun shows none.
			switch(DataClass.Instance.gameData.selectedGameMode) {
			case DCGameMode.AirGun:
				PoolManagerUtility.Spawn(string.Empty, PrefabProvider.Instance.GetPrefabObject("pointPop"), "UIAnchor").GetComponent<PointPopUI>().Init(DataClass.Instance.gameData.lastPlayerScore, 150);
				break;
			case DCGameMode.AirPistol:
				PoolManagerUtility.Spawn(string.Empty, PrefabProvider.Instance.GetPrefabObject("pointPop"), "UIAnchor").GetComponent<PointPopUI>().Init(DataClass.Instance.gameData.lastPlayerScore, 150);
				break;
			}
		}
	}
	
	public void GameShotResult()
	{
		PointPop();		
		// Unlike GameShotgunShotResult, this also moves gameState to Result after popping the
		// points.
		DataClass.Instance.gameData.gameState = GameData.GameState.Result;
	}

	public void GameShotgunShotResult()
	{
		PointPop();
	}
	
	public void GameResult()
	{		
	}

	public void GameReload()
	{
		// Random.Range with ints excludes the maximum, so the reload view uses field camera 2, 3
		// or 4.
		FieldSpec.Instance.ActiveFieldCam(UnityEngine.Random.Range(2, 5));
		SetCharMode(0);	
		AnimationChar("reload");	
	}

	public void GameGunOff()
	{
		AnimationChar1st("off");
	}	
	
	public void GameBonusGunOff()
	{
		AnimationChar1st("off-2");
	}
	
	public void GameWin()
	{
		FieldSpec.Instance.ActiveFieldCam(1);
		SetCharMode(0);	
		DCUtility.soundPopAtOrigin("win");
		AnimationChar("win");	
	}
	
	public void GameLose()
	{
		FieldSpec.Instance.ActiveFieldCam(1);
		SetCharMode(0);	
		DCUtility.soundPopAtOrigin("lose");
		AnimationChar("lose");	
	}

	public void ActiveFieldCam(int camNum)
	{
		FieldSpec.Instance.ActiveFieldCam(camNum);
	}

	public void SetCharMode(int mode)
	{
		GameData gameData = DataClass.Instance.gameData;

		// Mode 0 shows only the third-person character, mode 1 only the first-person one, and any
		// other value hides both.
		switch(mode) {
		case 0://normal
			gameData.currentCharObj.SetActive(true);
			gameData.current1stCharObj.SetActive(false);
			break;
		case 1://first
			gameData.currentCharObj.SetActive(false);
			gameData.current1stCharObj.SetActive(true);
			break;
		default:
			gameData.currentCharObj.SetActive(false);
			gameData.current1stCharObj.SetActive(false);
			break;
		}
	}

	public void AnimationChar(string animName, float crossfade = 0f)
	{
		// A crossfade of 0 restarts the state on layer 0 from normalized time 0, even if it is
		// already playing. Any other value blends over that duration instead.
		if(crossfade == 0f) {
			DataClass.Instance.gameData.currentCharOutfit.anim.Play(animName, 0, 0f);
		} else {
			DataClass.Instance.gameData.currentCharOutfit.anim.CrossFade(animName, crossfade);
		}
	}
	
	public void AnimationChar1st(string animName, float crossfade = 0f)
	{
		// Same as AnimationChar but drives the first-person character's animator.
		if(crossfade == 0f) {
			DataClass.Instance.gameData.currentChat1stOutfit.anim.Play(animName, 0, 0f);
		} else {
			DataClass.Instance.gameData.currentChat1stOutfit.anim.CrossFade(animName, crossfade);
		}
	}
}
