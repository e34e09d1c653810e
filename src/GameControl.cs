/*
 * Provides the app-wide controller singleton. It records the screen size, forwards scene-load
 * events, and keeps a nested pause count over Time.timeScale. It routes the back action to the
 * topmost active UI panel by tag, opens the exit or pause dialog, grants attendance gifts, and
 * passes ad requests on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControl : MonoBehaviour {

	public static GameControl Instance;

	public DCAction OnLevelLoadEnd;
	[HideInNormalInspector]public bool exitMenuIsPop = false;
	[HideInNormalInspector]public int screenWidth;
	[HideInNormalInspector]public int screenHeight;

	[HideInNormalInspector]public bool boostMenuIsPop = false;

	public bool isDCLogAvailable;

	/// <summary>
	/// Number of unresolved PauseGame calls; the time scale is restored only when it returns to
	/// zero.
	/// </summary>
	public static int pauseDepth = 0;
	public static float backupTimeScale = 0f;

	bool exitWithMenu;

	void Awake()
	{
		exitMenuIsPop = false;

		// A copy is also destroyed when StartFlag.isStart is false, so Instance stays null in that
		// case.
		if(Instance != null || !StartFlag.isStart)
		{
			Destroy (gameObject);
			return;
		}
		Instance = this;

		screenWidth = Screen.width;
		screenHeight = Screen.height;

		DCDebug.isLogAvailable = isDCLogAvailable;
	}

	void Start() 
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}

	void OnEnable() {
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}

	void OnDisable() {
		SceneManager.sceneLoaded -= OnLevelFinishedLoading;
	}

	void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode) {
		OnLevelLoadEnd.doAction ();
	}

	public static void PauseGame() {
		// Outside random battles, a versus game never freezes time.
		if ( (DataClass.Instance.gameData.gameType != GameData.GameType.vsGame) || (DataClass.Instance.gameData.isRandomBattleMode) ) {
			// Only the first of several nested pauses saves the time scale, so later pauses cannot
			// overwrite it with 0.
			if(pauseDepth == 0)
				backupTimeScale = Time.timeScale;
			
			pauseDepth++;
			Time.timeScale = 0f;
		}
	}

	public static void ResumeGame() {
		// Two PauseGame calls followed by one ResumeGame leave time frozen. The clamp keeps extra
		// resumes from pushing the count below zero. A saved scale of 0 is restored as 1.
		pauseDepth--;
		if (pauseDepth < 0)
			pauseDepth = 0;
		if ( pauseDepth <= 0 )
			Time.timeScale = backupTimeScale != 0 ? backupTimeScale : 1f;
	}

	public static void ForcedResume() {
		// Sets the scale to 1 without touching pauseDepth, so a later ResumeGame still restores
		// the saved scale.
		Time.timeScale = 1f;
	}

	public PlayMakerFSM fsm;

	bool BackEventProc(Transform uiAnchor)
	{

		int childCount = uiAnchor.childCount;
		// Scans children from last to first. The first active child with a known tag handles the
		// back action; untagged or inactive children are skipped, and false means none matched.
		for (int i = childCount - 1; i >=0; i--) {
			Transform uiTrans = uiAnchor.GetChild (i);
			if(uiTrans.tag == "UIDontBack"  &&  uiTrans.gameObject.activeSelf)
			{
				// Panels tagged UIDontBack handle the action themselves through a BackEvent
				// message, for example GameControlFsmBack.
				uiTrans.gameObject.SendMessage ("BackEvent", SendMessageOptions.DontRequireReceiver);
				return true;
			}
			else if(uiTrans.tag == "UIBackable" && uiTrans.gameObject.activeSelf)
			{
				fsm.SendEvent ("BACK");
				return true;
			}
			else if(uiTrans.tag == "UIOverlap" && uiTrans.gameObject.activeSelf)
			{
				uiTrans.SendMessage ("ButtonActSelect", 1, SendMessageOptions.DontRequireReceiver);
				GameObjectProvider.Instance.QuitObject (uiTrans.gameObject);
				return true;
			}
			else if(uiTrans.tag == "UIInstance" && uiTrans.gameObject.activeSelf)
			{
				uiTrans.SendMessage ("ButtonActSelect", 1, SendMessageOptions.DontRequireReceiver);
				GameObjectProvider.Instance.KillObject (uiTrans.gameObject);
				return true;
			}
			else if(uiTrans.tag == "UIBase" && uiTrans.gameObject.activeSelf)
			{
				PopAppExitDialogue ();
				return true;
			}
		}
		return false;
	}

	void Update() {
	}

	#region INPUT
	public void PopAppExitDialogue()
	{
		if (exitMenuIsPop)
			return;

		if(SceneManager.GetActiveScene ().name != "title")
		{
			GameObjectProvider.Instance.StartupObject ("gamePause");
			return;
		}

		// The flag blocks a second dialog until ExitDlgAction clears it, whichever button is
		// chosen.
		exitMenuIsPop = true;
		GameObject dialogue = PrefabProvider.Instance.InstancePrefab ("pause", Vector3.zero, Quaternion.identity, null, "UIAnchor");
		DlgButtonUI dialogueUI = dialogue.GetComponent<DlgButtonUI> ();
		dialogueUI.Init (ExitDlgAction);
	}

	void ExitDlgAction(int selectNum)
	{
		exitMenuIsPop = false;

		// Choice 0 saves user data, starts the transition, and quits the app after a one-second
		// wait; any other choice only closes the dialog.
		if (selectNum == 0) {
			DataClass.Instance.SaveUserData ();
			GameObjectProvider.Instance.StartupObject ("transition");
			exitWithMenu = true;
			DCAnimation.AddWaitAnim(gameObject, 1f, delegate() {
				Application.Quit ();
			}, true, true);
		}
	}
	#endregion

	#region GAMEBG
	public void LoadGameBgScene(DCGameMode gameMode, int seasonNum)
	{
		// Loads the "bg-2" scene additively, on top of the scenes already loaded.
		Application.LoadLevelAdditive ("bg-2");
	}

	#endregion

	#region ATTENDANCE_GIFT

	public void CheckAndPopAttendanceGift()
	{
		// The gift bucks are added before the popup is created.
		if (DataClass.Instance.CheckDayPass ())
		{
			DataClass.Instance.userData.Bucks += DCConst.attendanceGiftBucks;
			DCResourceProvider.InstancePrefab ("attendanceGift", null, "UIAnchor");
		}
	}

	#endregion

	#region ADS
	public void ShowBannerAd()
	{
		AdmobHandler.Instance.ShowBanner ();
	}

	public void HideBannerAd()
	{
		AdmobHandler.Instance.HideBanner ();
	}

	public void EndGameShowAds()
	{
		ADSController.EndGameShowAds ();
	}

	public void RequestEndGameAds()
	{
		ADSController.RequestEndGameAds ();
	}
	#endregion
}
