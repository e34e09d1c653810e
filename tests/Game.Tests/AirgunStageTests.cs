using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The air rifle qualify stage and the air pistol stage: the in-game objects and the background scene laid out as
/// the scenes hold them, the stage graph's calls made in its order, shots fired by touch through the game's own
/// aim, raycast and ring score. The shooter stands at (0, 1.5, 0) looking down +z.
/// </summary>
public class AirgunStageTests : GameTest
{
	static readonly Vector3 ShooterPoint = new Vector3(0f, 1.5f, 0f);

	SubGameControl sub;
	ScoreboardAirgun board;
	ResultUI result;
	Camera uiCam;
	Material sky;

	[Fact]
	public void RifleShotsScoreTheRingTheScopeHitsAndSixTensClearTheQualify()
	{
		// Dragging down-right holds the rifle at its limits, pitch 8 and yaw 0.5 degrees; the target stands 10 m
		// off so that the scope's line meets it 5.5% of the ring distance (1.5 m) right of its centre.
		Vector3 line = Quaternion.Euler(8f, 0.5f, 0f) * Vector3.forward;
		Vector3 hit = ShooterPoint + line * (10f / line.z);
		LayOutStage(DCGameMode.AirGun, hit - new Vector3(0.055f * 1.5f, 0f, 0f), 1f);
		GameData gameData = DataClass.Instance.gameData;
		int coin = DataClass.Instance.userData.Coin;

		FireRifle();

		Assert.Null(UnityHost.LastException);
		Assert.Equal(new[] { "BG_LOADED", "AIMSTART", "FIRE" }, sub.fsm.SentEvents);
		Assert.Equal(10.5f, gameData.lastPlayerScore);
		Assert.Equal(0.055f, gameData.airGunTargetPosition[0].x, 3);
		Assert.True(gameData.currentTargetObj[1].GetComponent<TargetScore>().ImpactPoints[0].activeSelf);
		Assert.Equal("10", board.scoreText[0].text);
		Assert.Equal(Color.yellow, board.scoreText[0].color);
		Assert.Equal("10<color=yellow><size=30>/45</size></color>", board.totalScoreText.text);
		Assert.Equal(new[] { true, false, false }, gameData.currentStageData.missionClearFlag);

		for (int shot = 1; shot < 6; shot++)
		{
			FireRifle();
		}
		Assert.Equal(1, DataClass.Instance.QualifyShotCondition());
		Assert.Equal(1, DataClass.Instance.WinLoseCondition());
		DataClass.Instance.GameQualifyEnd();
		result.gameObject.SetActive(true);

		Assert.Null(UnityHost.LastException);
		Assert.Equal("60<color=yellow><size=30>/45</size></color>", board.totalScoreText.text);
		Assert.Equal(new[] { true, false, true }, gameData.currentStageData.missionClearFlag);
		Assert.Equal(coin + 100, DataClass.Instance.userData.Coin);
		Assert.Equal(60f, gameData.currentStageData.maxScore);
		Assert.True(gameData.currentSeasonData.stageList[1].isPlayable);
		Assert.Equal("Qualify Clear", result.resultText.text);
		Assert.Equal("100", result.rewardText.text);
		Assert.True(result.nextBtnObj.activeSelf);
		Assert.False(result.Lose.activeSelf);
	}

	[Fact]
	public void PistolShotScoresFromTheCrosshairThroughTheZoomedMainCamera()
	{
		// The pistol target's ring distance is 9 m, 20 m off, straight ahead of the shooter.
		LayOutStage(DCGameMode.AirPistol, ShooterPoint + new Vector3(0f, 0f, 20f), 6f);
		GameData gameData = DataClass.Instance.gameData;

		// The background scene came in: the shooter stands at its point, the graph heard BG_LOADED, its sky is set.
		Assert.Same(FieldSpec.Instance.chat1stPoint, gameData.current1stCharObj.transform.parent);
		Assert.Contains("BG_LOADED", sub.fsm.SentEvents);
		Assert.Same(sky, RenderSettings.skybox);

		// Zoomed in (3.5 degrees), a crosshair this high on the canvas (scale 0.01, UI view half-height 5) points
		// 10.5% of the ring distance above the centre: ring 10, 10.0.
		float viewHalf = 20f * Mathf.Tan(3.5f / 2f * Mathf.Deg2Rad);
		float crossY = 0.105f * 9f * 5f / (0.01f * viewHalf);
		FirePistol(crossY);
		Assert.Equal(3.5f, gameData.mainCam.fieldOfView);
		Assert.Equal(10.0f, gameData.lastPlayerScore);

		// Left at rest, the crosshair stays on the centre: 10.9.
		FirePistol(0f);
		Assert.Equal(10.9f, gameData.lastPlayerScore);
		Assert.Equal(new[] { 10.0f, 10.9f }, gameData.scoreboardList[0].scoreList);

		sub.CamZoomOut();
		UnityHost.Run(30);
		Assert.Equal(60f, gameData.mainCam.fieldOfView);

		// The recent season's background follows the mode: the air pistol season's, not the air rifle's.
		SeasonStatic.GetSeasonStatic(DCGameMode.AirGun, 0).backgroundSceneName = "bg-rifle-hall";
		string loaded = null;
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, loadMode) => loaded = scene.name;
		new GameObject("RecentBG").AddComponent<LoadRecentBGSceneAdd>();
		UnityHost.Run(1);
		Assert.Equal("bg-test", loaded);
		Assert.Null(UnityHost.LastException);
	}

	[Fact]
	public void RifleShotsThatMissTheTargetScoreNothingAndTheQualifyFails()
	{
		// The target stands 3 m to the left of the scope's line.
		LayOutStage(DCGameMode.AirGun, ShooterPoint + new Vector3(-3f, 0f, 10f), 1f);
		GameData gameData = DataClass.Instance.gameData;
		int coin = DataClass.Instance.userData.Coin;

		for (int shot = 0; shot < 6; shot++)
		{
			FireRifle();
		}
		DataClass.Instance.GameQualifyEnd();
		result.gameObject.SetActive(true);

		Assert.Null(UnityHost.LastException);
		Assert.Equal(new float[6], gameData.scoreboardList[0].scoreList);
		Assert.Equal("0<color=yellow><size=30>/45</size></color>", board.totalScoreText.text);
		Assert.Equal(0, DataClass.Instance.WinLoseCondition());
		Assert.Equal(coin, DataClass.Instance.userData.Coin);
		Assert.Single(gameData.currentSeasonData.stageList);
		Assert.Equal("Qualify Failed", result.resultText.text);
		Assert.Equal("0", result.rewardText.text);
		Assert.False(result.nextBtnObj.activeSelf);
		Assert.True(result.Lose.activeSelf);
	}

	[Fact]
	public void ReleasedAimEasesBackFromBelowZeroAndSnapsToZero()
	{
		AimControl aim = null;
		UnityHost.Build(() =>
		{
			aim = new GameObject("AimControl").AddComponent<AimControl>();
			aim.uiCam = new GameObject("UICanvas", typeof(RectTransform)).AddComponent<Canvas>();
			aim.anchor = new GameObject("AimAnchor").transform;
			aim.anchor.localEulerAngles = new Vector3(-6f, -4f, 0f);
			aim.zeroPosition = true;
		});
		UnityHost.Run(10); // a third of a second: well under a degree left

		Assert.False(aim.zeroPosition);
		Assert.Equal(Quaternion.identity, aim.anchor.localRotation);
		Assert.Null(UnityHost.LastException);
	}

	void FireRifle()
	{
		sub.GameShotInfo();
		sub.GameAim();
		sub.fsm.SetState("aim-ready");
		Vector2 start = new Vector2(Screen.width / 2, Screen.height / 2);
		Touch(TouchPhase.Began, start);
		sub.fsm.SetState("aim");
		sub.TargetAirSTART();
		Touch(TouchPhase.Moved, start + new Vector2(150f, -150f), 20);
		Touch(TouchPhase.Ended, start + new Vector2(150f, -150f));
		Input.SetTouches();
		// On FIRE the graph shows the shot, then the scoreboard.
		sub.TargetAirSHOT();
		DataClass.Instance.ShotResult();
	}

	void FirePistol(float crosshairY)
	{
		sub.GameShotInfo();
		sub.GameAim();
		sub.fsm.SetState("aim-ready");
		Vector2 start = new Vector2(Screen.width / 2, Screen.height / 2);
		Touch(TouchPhase.Began, start);
		sub.fsm.SetState("aim");
		sub.CamZoomIn();
		sub.TargetAirSTART();
		// The drag moves the crosshair by (drag in UI-camera units) x shotgunSpeed (200); the UI camera shows 10
		// units over the screen's height.
		Touch(TouchPhase.Moved, start + new Vector2(0f, crosshairY / 200f / 10f * Screen.height), 25);
		Touch(TouchPhase.Ended, start + new Vector2(0f, crosshairY / 200f / 10f * Screen.height));
		Input.SetTouches();
		sub.TargetAirSHOT();
		DataClass.Instance.ShotResult();
	}

	static void Touch(TouchPhase phase, Vector2 position, int frames = 1)
	{
		Input.SetTouches(new Touch { phase = phase, position = position });
		UnityHost.Run(frames);
	}

	static Transform Child(Transform parent, string name)
	{
		Transform t = new GameObject(name).transform;
		t.SetParent(parent, false);
		return t;
	}

	static GameObject Inactive(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Scene 1 with stage 0 of the mode's first season chosen; the stage's in-game objects; its background scene
	/// (FieldSpec, render settings) loaded by LoadBGSceneAdd; then the graph's start: GameQualifyStart, the mode's
	/// GameInit, QualifyStart, the target's init, set-mode and move.
	/// </summary>
	void LayOutStage(DCGameMode mode, Vector3 targetCentre, float ringLocal)
	{
		LoadMainScene();
		Random.InitState(1);
		// Design data of scene 1 that the host leaves out: the item prefabs.
		foreach (ItemStatic item in ItemStatic.dict.Values)
		{
			string name = item.name;
			item.playablePrefabPath = "items/" + name;
			UnityHost.RegisterPrefab(item.playablePrefabPath, () =>
			{
				GameObject go = new GameObject(name);
				if (name == "scope01") Child(go.transform, "scopeCam").gameObject.AddComponent<Camera>();
				return go;
			});
		}
		AppData app = AppData.Instance;
		app.camControlPrefab = UnityHost.Asset(() =>
		{
			GameObject rig = new GameObject("camControl");
			Child(rig.transform, "fpsCam").gameObject.AddComponent<Camera>();
			return rig;
		});
		app.charAirgun = app.charAirpistol = Character<CharOutfit>("char");
		app.char1stAirgun = Character<AirgunCharOutfit>("char1stAirgun");
		app.char1stAirpistol = Character<AirpistolCharOutfit>("char1stAirpistol");
		app.targetAirgun = UnityHost.Asset(() => Target(ringLocal));

		SeasonStatic season = SeasonStatic.GetSeasonStatic(mode, 0);
		season.backgroundSceneName = "bg-test";
		sky = new Material((Shader)null);
		UnityHost.RegisterScene(20, "bg-test", () =>
		{
			FieldSpec field = new GameObject("FieldSpec").AddComponent<FieldSpec>();
			field.charPoint = new GameObject("charPoint").transform;
			field.chat1stPoint = new GameObject("char1stPoint").transform;
			field.chat1stPoint.position = ShooterPoint;
			field.targetPoint = new GameObject("targetPoint").transform;
			field.targetPoint.position = targetCentre - new Vector3(0f, 1.6f, 0f);
			field.fieldCam = new[] { new GameObject("fieldCam0"), new GameObject("fieldCam1") };
			new GameObject("RenderSetting").AddComponent<RenderSettingLoader>().skyMap = sky;
		});

		// The stage screen picks stage 0.
		GameObject slot = new GameObject("stageSlot");
		StageSlotUI stageSlot = slot.AddComponent<StageSlotUI>();
		stageSlot.Init(mode, 0);
		stageSlot.ButtonAct_Select();
		DataClass.Instance.gameData.selectedGameMode = mode;

		GameObject hairs = null;
		GunControl gun = null;
		UnityHost.Build(() =>
		{
			GameObject control = new GameObject("SubGameControl");
			sub = control.AddComponent<SubGameControl>();
			sub.fsm = control.AddComponent<PlayMakerFSM>();
			uiCam = new GameObject("uiCam").AddComponent<Camera>();
			uiCam.orthographic = true;
			uiCam.transform.position = new Vector3(0f, 0f, -10f);
			new GameObject("TouchHandler").AddComponent<TouchHandler>().camUI = uiCam;
			gun = new GameObject("GunControl").AddComponent<GunControl>();
			gun.gameStyle = mode == DCGameMode.AirGun ? DCGameStyle.AirGun : DCGameStyle.AirPistol;
			gun.angularSpeed = 30f;
			gun.shotgunSpeed = 200f;
			new GameObject("BG").AddComponent<LoadBGSceneAdd>();

			Transform canvas = new GameObject("canvas").transform;
			canvas.localScale = Vector3.one * 0.01f;
			hairs = Inactive("Hairs");
			TrackingAimPoint aim = hairs.AddComponent<TrackingAimPoint>();
			aim.anchor = Child(canvas, "crosshair").gameObject.AddComponent<RectTransform>();
			aim.cam = uiCam;
			aim.target = new GameObject("aimPoint").transform;
			aim.depth = 20f;
			aim.aimImg = new[] { new GameObject("aimImg0"), new GameObject("aimImg1") };
			aim.gaugeObj = new[] { new GameObject("gauge0"), new GameObject("gauge1") };
			GameObjectProvider.Instance.InsertObjectList(new[] { hairs });

			board = Inactive("scoreboard").AddComponent<ScoreboardAirgun>();
			board.scoreText = Enumerable.Range(0, 6).Select(i => Child(board.transform, "score" + i).gameObject.AddComponent<Text>()).ToArray();
			board.totalScoreText = Child(board.transform, "total").gameObject.AddComponent<Text>();
			board.currentShotSelect = board.gameObject.AddComponent<DCSelect>();
			board.missionSpecScoreMarker = Enumerable.Range(0, 6).Select(i => Child(board.transform, "marker" + i).gameObject).ToArray();

			result = Inactive("result").AddComponent<ResultUI>();
			result.stageNumText = result.gameObject.AddComponent<Text>();
			result.scoreResultText = Child(result.transform, "score").gameObject.AddComponent<Text>();
			result.resultText = Child(result.transform, "result").gameObject.AddComponent<Text>();
			result.rewardText = Child(result.transform, "reward").gameObject.AddComponent<Text>();
			result.totalScoreText = Child(result.transform, "total").gameObject.AddComponent<Text>();
			result.newRecordMarkObj = Child(result.transform, "newRecord").gameObject;
			result.nextBtnObj = Child(result.transform, "next").gameObject;
			result.ptcFireWork = Child(result.transform, "firework").gameObject;
			result.Lose = Child(result.transform, "lose").gameObject;
		});
		UnityHost.Run(2);
		gun.SetLimitArea(new[] { new Vector2(-5f, 5f), new Vector2(5f, -5f) });
		gun.SetlimitMoveArea(0, new Vector2(-1000f, 1000f));
		gun.SetlimitMoveArea(1, new Vector2(1000f, -1000f));

		DataClass.Instance.GameQualifyStart();
		if (mode == DCGameMode.AirGun) sub.GameInitAirgun(); else sub.GameInitAirpistol();
		sub.QualifyStart();
		hairs.SetActive(mode == DCGameMode.AirPistol);
		board.gameObject.SetActive(true);
		TargetAirControl target = DataClass.Instance.gameData.currentTargetObj[0].GetComponent<TargetAirControl>();
		target.TargetInit();
		target.TargetSetMode();
		target.TargetMove();
		UnityHost.Run(1);
	}

	static GameObject Character<T>(string name) where T : CharOutfit
	{
		return UnityHost.Asset(() =>
		{
			GameObject go = new GameObject(name);
			T outfit = go.AddComponent<T>();
			outfit.anim = go.AddComponent<Animator>();
			outfit.gloveTab = go.AddComponent<DCTab>();
			outfit.gloveRenderer = go.AddComponent<MeshRenderer>();
			if (outfit is AirgunCharOutfit rifle)
			{
				rifle.gunBodyPoint = Child(go.transform, "gunBody");
				rifle.scopePoint = Child(go.transform, "scope");
			}
			if (outfit is AirpistolCharOutfit pistol)
			{
				pistol.gunBodyPoint = Child(go.transform, "gunBody");
				pistol.gogglePoint = Child(go.transform, "goggle");
			}
			if (typeof(T) != typeof(CharOutfit))
			{
				outfit.fpsCamPoint = Child(go.transform, "fpsCamPoint");
				Child(go.transform, "anchor");
			}
			return go;
		});
	}

	/// <summary>The target: mover anchors, then the face (tag "target", box collider, ring points, six impact marks).</summary>
	static GameObject Target(float ringLocal)
	{
		GameObject root = new GameObject("targetAirgun");
		TargetAirControl control = root.AddComponent<TargetAirControl>();
		control.fsm = root.AddComponent<PlayMakerFSM>();
		control.xMoveAnchor = Child(root.transform, "x");
		control.yMoveAnchor = Child(control.xMoveAnchor, "y");
		control.scaleAnchor = Child(control.yMoveAnchor, "face");
		GameObject face = control.scaleAnchor.gameObject;
		face.tag = "target";
		face.AddComponent<BoxCollider>().size = new Vector3(3f * ringLocal, 3f * ringLocal, 0.001f);
		TargetScore score = face.AddComponent<TargetScore>();
		Transform ring = Child(face.transform, "ring");
		ring.localPosition = new Vector3(ringLocal, 0f, 0f);
		score.scoreObjs = new[] { Child(face.transform, "centre"), ring };
		score.ImpactPoints = Enumerable.Range(0, 6).Select(i => Child(face.transform, "impact" + i).gameObject).ToArray();
		CircleHighlight highlight = Child(root.transform, "highlight").gameObject.AddComponent<CircleHighlight>();
		highlight.circleScale = new[] { Vector2.one };
		highlight.outterBone = Child(highlight.transform, "outer");
		highlight.innerBone = Child(highlight.transform, "inner");
		highlight.blinkCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
		highlight.render = highlight.gameObject.AddComponent<MeshRenderer>();
		highlight.render.sharedMaterial = new Material((Shader)null);
		control.highlightTarget = highlight;
		return root;
	}
}
