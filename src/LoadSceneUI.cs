using UnityEngine;
using System.Collections;

/// <summary>
/// Loading screen: enables the start button after waitTime seconds, signs in, then loads sceneName
/// asynchronously with a progress gauge.
/// </summary>
public class LoadSceneUI : MonoBehaviour
{

    public string sceneName;

    public float waitTime = 1.0f;

    public GameObject gaugeObj;

    public DCTab interect;

    float startTime;
    bool isStart;

    void Awake()
    {
        Localization.language = SettingData.GetLanCodeAtAppStart();
        // The gauge starts empty; its x scale is the fill fraction.
        gaugeObj.transform.localScale = new Vector3(0f, 1.0f, 1.0f);

        // 시작에는 interact 금지
        interect.TabSelect(-1);
    }

    void Start()
    {
        startTime = Time.time;
        isStart = true;
    }

    void TurnOnBtn()
    {
        interect.TabSelect(0);
    }

    public IEnumerator StartLoad(string strSceneName)
    {
        yield return new WaitForSeconds(0.1f);
        AsyncOperation async = Application.LoadLevelAsync(strSceneName);
        while (!async.isDone)
        {
            // Progress is scaled by 0.8, so progress 0.5 shows 0.4 width and the gauge never
            // passes 0.8 here.
            gaugeObj.transform.localScale = new Vector3(async.progress * 0.8f, 1.0f, 1.0f);
            // Wait one frame before checking again.
            yield return true;
        }
    }

    public void ButtonAct_Start()
    {
        interect.TabSelect(1);

        // Noti Text Animation 완료 후 시작
        DCAnimation.AddWaitAnim(gameObject, 0.2f, ExecuteStart, true, true);
    }

    void ExecuteStart()
    {
        SignToSocialInLoading();
    }

    public void SignToSocialInLoading()
    {
        // A non-zero socialLogin setting skips platform sign-in and uses default player data.
        if(SettingData.Instance != null && SettingData.Instance.socialLogin != 0)
        {
            FakeUserData();
            StartCoroutine(StartLoad(sceneName));
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            //2. Login 완료 후 불림
            GameServiceManager.Instance.SignIn((success) =>
            {
                // If sign-in fails, default player data is used; loading starts either way.
                if (success)
                {
                    GameServiceManager.Instance.SettingPlayerInfo();
                    GameServiceManager.Instance.LoadAchievement();
                }
                else
                {
                    FakeUserData();
                }
                StartCoroutine(StartLoad(sceneName));
            });
        }
        else
        {
            FakeUserData();
            StartCoroutine(StartLoad(sceneName));
        }
    }

    void FakeUserData()
    {
        var gameData = DataClass.Instance.gameData;

        // Replaces any existing player data with a new CharacterData.
        gameData.playerData = new CharacterData();
        GameServiceManager.Instance.LoadProfileIcon(gameData.playerData.avatarURL);
    }

    void LoginReceiveInLoading(bool isLogin)
    {
        StartCoroutine(StartLoad(sceneName));
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            // Runs once, the first frame after waitTime has passed since Start.
            if (Time.time > startTime + waitTime)
            {
                isStart = false;

                TurnOnBtn();
            }
        }
    }

}
