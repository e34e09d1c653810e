using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Adds a background scene on top of the current one, then refreshes render settings once that
/// scene has loaded.
/// </summary>
public class LoadBGSceneAdd : MonoBehaviour
{
    public string sceneName;
    private string loadedSceneName;  // 동적으로 로드된 씬명

    public bool isVSMode;

    // Use this for initialization
    void Awake()
    {
        // Without the start flag or DataClass nothing happens, and no sceneLoaded handler is
        // added.
        if (StartFlag.isStart == false || DataClass.Instance == null)
            return;

        var gameData = DataClass.Instance.gameData;

        string bgSceneName = string.Empty;

        // Subscribe before loading so the sceneLoaded callback for the new scene is not missed.
        SceneManager.sceneLoaded += OnSceneLoaded;

        // sceneName이 비어있으면 게임 모드와 시즌에 맞춰 배경을 불러온다.
        if (string.IsNullOrEmpty(sceneName))
        {
            if (DataClass.Instance.gameData.isRandomBattleMode)
            {
                switch (DataClass.Instance.userData.recentGameMode)
                {
                    case DCGameMode.AirGun:
                        // Integer Random.Range excludes the max, so one of seasons 0 to 4 is
                        // picked; each list needs at least five entries.
                        bgSceneName = SeasonStatic.airgunList[UnityEngine.Random.Range(0, 5)].backgroundSceneName;
                        break;
                    case DCGameMode.ShotGun:
                        bgSceneName = SeasonStatic.shotgunList[UnityEngine.Random.Range(0, 5)].backgroundSceneName;
                        break;
                    case DCGameMode.AirPistol:
                        bgSceneName = SeasonStatic.airpistolList[UnityEngine.Random.Range(0, 5)].backgroundSceneName;
                        break;
                }
            }
            else if (DataClass.Instance.GetStageType() == 1 && !isVSMode)
            {
                bgSceneName = "bg-bonus";
            }
            else
            {
                switch (DataClass.Instance.userData.recentGameMode)
                {
                    case DCGameMode.AirGun:
                        // selectedSeason indexes the list directly and must be within its range.
                        bgSceneName = SeasonStatic.airgunList[gameData.selectedSeason].backgroundSceneName;
                        break;
                    case DCGameMode.ShotGun:
                        bgSceneName = SeasonStatic.shotgunList[gameData.selectedSeason].backgroundSceneName;
                        break;
                    case DCGameMode.AirPistol:
                        bgSceneName = SeasonStatic.airpistolList[gameData.selectedSeason].backgroundSceneName;
                        break;
                }
            }            
        }

        // A non-empty sceneName set in the Inspector overrides the background picked above.
        loadedSceneName = string.IsNullOrEmpty(sceneName) ? bgSceneName : sceneName;

        Application.LoadLevelAdditive(loadedSceneName);
    }

    private void OnDisable()
    {
        if (StartFlag.isStart == true && DataClass.Instance != null)
        {
            // Unsubscribe under the same condition Awake used to subscribe.
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }

    }


    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Other scenes loading at the same time are ignored.
        if( scene.name == loadedSceneName)
        {
            RenderSettingLoader renderSettingLoader = FindObjectOfType<RenderSettingLoader>();
            if( renderSettingLoader != null)
            {
                renderSettingLoader.UpdateRenderSetting();
            }

            if (SubGameControl.Instance != null)
            {
                SubGameControl.Instance.BGTrackLoaded();
            }
        }
    }
}
