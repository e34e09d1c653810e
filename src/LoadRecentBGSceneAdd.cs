using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Adds the background of the most recent season, then switches to field camera 1.
/// </summary>
public class LoadRecentBGSceneAdd : MonoBehaviour
{
    public string testBgName;
    string loadedSceneName;  // 동적으로 로드된 씬명

    private void Awake()
    {
        if (StartFlag.isStart == false || DataClass.Instance == null)
            return;

        var userData = DataClass.Instance.userData;
        // Used when recentGameMode matches none of the cases.
        var bgSceneName = "bg-1";

        SceneManager.sceneLoaded += OnSceneLoaded;

        switch (DataClass.Instance.userData.recentGameMode)
        {
            case DCGameMode.AirGun:
                {
                    // Season numbers are zero-based, but keys are one-based and two-digit, e.g.
                    // season 0 gives "airgunSeason01".
                    bgSceneName = SeasonStatic.dict["airgunSeason" + (userData.GetRecentSeasonNum(DCGameMode.AirGun) + 1).ToString("D2")].backgroundSceneName;
                    break;
                }
            case DCGameMode.ShotGun:
                {
                    // Shotgun indexes the list directly with the zero-based season.
                    bgSceneName = SeasonStatic.shotgunList[userData.GetRecentSeasonNum(DCGameMode.ShotGun)].backgroundSceneName;
                    break;
                }
            case DCGameMode.AirPistol:
                {
                    bgSceneName = SeasonStatic.dict["airpistolSeason" + (userData.GetRecentSeasonNum(DCGameMode.AirPistol) + 1).ToString("D2")].backgroundSceneName;
                    break;
                }
        }

        // A non-empty testBgName overrides the mode-based background.
        loadedSceneName = string.IsNullOrEmpty(testBgName) ? bgSceneName : testBgName;

        Application.LoadLevelAdditive(loadedSceneName);
    }

    private void OnDisable()
    {
        if (StartFlag.isStart == true && DataClass.Instance != null)
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }
    }


    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Only the scene this component requested triggers the updates.
        if( scene.name == loadedSceneName)
        {
            RenderSettingLoader renderSettingLoader = FindObjectOfType<RenderSettingLoader>();
            if (renderSettingLoader != null)
            {
                renderSettingLoader.UpdateRenderSetting();
            }

            FieldSpec fieldSpec = FieldSpec.Instance;
            if (fieldSpec != null)
            {
                fieldSpec.ActiveFieldCam(1);
            }
        }
    }

}
