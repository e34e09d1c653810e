/*
 * Bridges the game and an Android Java plugin. The static helpers create the plugin class on first
 * use and call its static methods with a function id and a few string arguments. Replies arrive as
 * strings in SDKCallU3D and as JSON in ThreadGetState; Awake names the object after its class, the
 * name such native messages address. Startup runs InitAndroid, and reply 801 or 802 runs KaiPing
 * and then the stored callback, which loads scene 1. Placement ads are requested only when a
 * synchronous state query returns 1 or 3. The banner and the timed interstitial instead go through
 * SendQueryStateID, whose callbacks wait by id for ThreadGetState.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UnityCallSDK : MonoBehaviour
{

    public int mapId;
    public int levelId;
    /// <summary>
    /// Counts down in unscaled time in Update. timeDone turns true on the frame the timer reaches
    /// 0, and nothing in this class clears it.
    /// </summary>
    public static float timer;
    public static bool timeDone;

    #region 单例
    public static UnityCallSDK Instance = null;
    #endregion
    [HideInInspector]
    public readonly bool isADsOpen = true;
    public float hitNumber = 0;  //计算点击次数10次7  7次5 5次2
    public int currentSceneIndex;//sceneIndex
    //判断加载
    [HideInInspector]
    public bool loadingDoing;
    private static AndroidJavaClass U3dPlugin;  //静态安卓插件类
    private const string SDK_JAVA_CLASS = "com.obritra.sdk.U3dPlugin"; //安卓文件指向
    public string stageId;      //记录当前关卡
    public string selectingDifficulty;//记录难度
    public bool isPaush;// 是否净止广告     15秒不点击显示广告
    //记录开屏打开次数
    public int num;  //当前打开次数
    public bool isStartTime; //是否开启计时
    //记录8秒打开次数
    public int eightNumber;  //当前打开次数
    public bool isStartTimeEight; //是否开启计时
    //线程8秒
    Thread threadEight;
    //Banner时重新获取状态计时器
    public float lastInterval;
    float updateInterval;
    //关闭UI界面
    Action _closeUI;
    public bool isOffOrOn;
    //Banner状态
    int bannerState = -1;
    public bool isInitSucced;//安卓初始化
    //开屏程序
    public bool startProtection = false; //是否调用加载场景
    //安卓初始完成处理
    public Action InitAndroidAction;
    //处理安卓广告返回
    Action UniversalAdsAction;
    //无时间和正计时方式
    public bool isOnceAdsEight = true;
    public Action KaiPingAction;
    //加载页页面
    [HideInInspector]
    public bool isLoading;
    //Banner是否打开
    public bool opened = false;
    //商城按钮
    public string shop = "SELECT_SEASON_SINGLE";
    public bool isOpen = true;  //安卓屏蔽广告
    //Banner关闭计时
    float closedUpdateTime;
    //音效开关
    public int soundState = -1;
    //音乐开关
    public int musicState = -1;
    /// <summary>
    /// Set to 0 at startup and by CloseBanner, and to -1 by StartGame. Update runs the banner
    /// refresh timer only while it is -1.
    /// </summary>
    public int index = -1;
    /// <summary>
    /// Banner refresh period in seconds. It is 30 by default and takes the timeInterval of a banner
    /// reply with state 1 or 3.
    /// </summary>
    float updateTime = 30f;
    public bool OpenBannerNow = false;
    public bool isStart;
    Data dataMessage;
    public float fiftyTime;
    //新手首次打开游戏,2分钟后开广告
    private uint DelayADsTimer;

    public int Number;
    public bool isBoardAds;
    public string companyName;
    public bool startTime = true;
    uint timr1;
    public bool isGuard;

    /// <summary>
    /// Seconds between timed interstitials. It starts at 50 and takes the timeInterval of each
    /// accepted reply.
    /// </summary>
    float waiteTime = 50;

    static Dictionary<string, int> dh;

    private void Awake()
    {
        // Each new instance overwrites Instance and persists across scene loads.
        Instance = this;
        DontDestroyOnLoad(gameObject);
        gameObject.name = nameof(UnityCallSDK);
        StartAndroidInit();
    }

    void StartAndroidInit()
    {
        // InitSucced is stored as the callback before the init id is sent. index 0 keeps the
        // banner timer off until StartGame runs.
        Instance.InitAndroid(InitSucced);
        Instance.index = 0;
    }
    void InitSucced()
    {

        Debug.Log("初始化完成>>>>>>>>>>>>>" + Instance.isInitSucced);
        // Both branches start the game. The init result only changes what is logged.
        if (Instance.isInitSucced)
        {
            Debug.Log("初始化安卓成功");
            StartGame();
        }
        else
        {
            StartGame();
            Debug.Log("2222222");
        }
    }
    void StartGame()
    {
        Debug.Log("跳转场景");
        // Loads build index 1. Setting index to -1 then lets Update start refreshing the banner.
        SceneManager.LoadScene(1);
        Instance.index = -1;
        Instance.startProtection = true;
    }
    public void Init()
    {
        gameObject.name = nameof(UnityCallSDK);
    }

    //测试
    static void test()
    {
        Debug.Log(" 测试");
    }

    /// <summary>
    /// 调用SDKz方法
    /// </summary>
    /// <param name="funcName"></param>
    /// <param name="obj"></param>
    public static void U3dCallSDK(string funcName, params object[] obj)
    {
        Debug.Log(funcName + "   检查");
        // Function id 113 also sets loadingDoing before the call is made.
        if (funcName == "113")
        {
            Instance.loadingDoing = true;
        }
        try
        {
            string content = string.Empty;
            // content is used only for the log line: each argument followed by a comma.
            if (obj != null && obj.Length > 0)
            {
                for (int i = 0; i < obj.Length; i++)
                {
                    content += obj[i].ToString() + ",";
                }
            }
            Debug.Log(funcName + ":" + content);
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }
            // Only one or two arguments are mapped. With one, p2 stays strNull; with none or three
            // or more, both stay strNull. Example: U3dCallSDK("f", 5) sends "f", "5", "strNull".
            string p1 = "strNull";
            string p2 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                p1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                p1 = obj[0].ToString();
                p2 = obj[1].ToString();
            }
            U3dPlugin.CallStatic("U3dCallIOS", funcName, p1, p2);
        }
        catch (Exception e)
        {
            // Exceptions are logged and swallowed, so callers get no error signal.
            Debug.Log("not find func" + e);
        }
    }

    public static void U3dCallSDKGameProgress(string funcName, string arg1, string arg2, string arg3, string arg4)
    {
        try
        {
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }
            // Nulls become empty strings, so callers can pass null for unused slots, as KaiPing
            // and the PlayGame methods do.
            if (arg1 == null)
            {
                arg1 = string.Empty;
            }
            if (arg2 == null)
            {
                arg2 = string.Empty;
            }
            if (arg3 == null)
            {
                arg3 = string.Empty;
            }
            if (arg4 == null)
            {
                arg4 = string.Empty;
            }

            U3dPlugin.CallStatic("getGameProgress", funcName, arg1, arg2, arg3, arg4);
        }
        catch (Exception e)
        {
            Debug.Log("not find func" + e);
        }
    }
    public static void U3dCallSDKGameProgressZYSDK(string key, string value)
    {
        try
        {
            // Uses the same lazy plugin setup; key and value are passed through unchanged.
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }
            U3dPlugin.CallStatic("getGameProgressZYSDK", key, value);
        }
        catch (Exception e)
        {
            Debug.Log("not find func" + e);
        }
    }
    //调用SDK方法有返回值
    public static string[] U3dCallSDKReturnString(string funcName, params object[] obj)
    {
        Debug.Log("abc + 查询 " + funcName);
        try
        {
            Debug.Log("abc + 查询 " + funcName);
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            string p1 = "strNull";
            string p2 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                p1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                p1 = obj[0].ToString();
                p2 = obj[1].ToString();
            }
            // The reply is split on commas, and callers read element 0. If the call throws, the
            // result is the single element "0", which matches neither 1 nor 3, so callers request
            // no ad.
            return (U3dPlugin.CallStatic<string>("U3dCallIOSBackString", funcName, p1, p2)).Split(',');
        }
        catch (Exception)
        {
            Debug.Log("not find func");
            return ("0").Split(',');
        }
    }

    /// <summary>
    /// 调用SDKz方法
    /// </summary>
    /// <param name="id"></param>
    /// <param name="parameter"></param>
    /// <param name="obj"></param>
    public static void U3dCallFireBase(string id, string parameter, params object[] obj)
    {
        try
        {
            string content = string.Empty;
            if (obj != null && obj.Length > 0)
            {
                for (int i = 0; i < obj.Length; i++)
                {
                    content += obj[i].ToString() + ",";
                }
            }
            Debug.Log(id + ":" + content);
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }
            // One to three extra arguments map to p1, p2 and p3 in order. Any other count leaves
            // all three as strNull. id and parameter always go first.
            string p1 = "strNull";
            string p2 = "strNull";
            string p3 = "strNull";
            if (obj != null && obj.Length == 1)
            {
                p1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                p1 = obj[0].ToString();
                p2 = obj[1].ToString();
            }
            else if (obj != null && obj.Length == 3)
            {
                p1 = obj[0].ToString();
                p2 = obj[1].ToString();
                p3 = obj[2].ToString();
            }
            U3dPlugin.CallStatic("getGameProgress", id, parameter, p1, p2, p3);
        }
        catch (Exception e)
        {
            Debug.Log("not find func" + e);
        }
    }

    //开启线程
    public void StartTime()
    {
        // Starts a background thread that decrements num once per second until it reaches 0.
        Thread thread = new Thread(ThreadTime);
        thread.Start();
    }
    //线程运算方法
    void ThreadTime()
    {
        while (true)
        {
            //线程中断时间
            System.Threading.Thread.Sleep(1000);
            // Checked after each one-second sleep. At 0 the thread aborts itself instead of
            // decrementing.
            if (num == 0)
            {
                System.Threading.Thread.CurrentThread.Abort();
                break;
            }
            else
            {
                num--;
            }
        }
    }
    //开启线程
    public void StartTimeEight()
    {
        // Same countdown for eightNumber. The thread is kept in threadEight so that StopThread can
        // abort it.
        threadEight = new Thread(ThreadTimeEight);
        threadEight.Start();
    }
    //线程运算方法
    void ThreadTimeEight()
    {
        while (true)
        {
            //线程中断时间

            System.Threading.Thread.Sleep(1000);
            if (eightNumber == 0)
            {
                System.Threading.Thread.CurrentThread.Abort();
                break;
            }
            else
            {
                eightNumber--;
            }
        }
    }
    //关闭线程
    public void StopThread()
    {
        // Needs StartTimeEight to have run, because threadEight is only assigned there.
        threadEight.Abort();
        Debug.Log("停止线程");
    }
    //调度关闭UI方法
    public void U3dCallSDKAction(Action closeUI, string funcName)
    {

        // Sends funcName both as the id and as its single argument, after storing the callback.
        _closeUI = closeUI;
        U3dCallSDK(funcName, funcName);
    }
    //初始化Android
    public void InitAndroid(Action _InitAndroid)
    {
        // SDKCallU3D invokes InitAndroidAction when reply 801 or 802 arrives.
        InitAndroidAction = _InitAndroid;
        U3dCallSDK(ADsID.initAndroid);
    }
    public void UniversalAds(string adsId, Action _UniversalAdsAction)
    {
        // The callback is stored and the ad requested only when the state is 1. SDKCallU3D then
        // runs that callback on reply 50, 51 or 52.
        string state = UnityCallSDK.U3dCallSDKReturnString(adsId)[0];
        Debug.Log("_state>>>>>>>>>>>>>>>" + state);
        if (state == "1")
        {
            Debug.Log("adsId>>>>>>>>>>>>>>>" + adsId);
            UniversalAdsAction = _UniversalAdsAction;
            U3dCallSDK(adsId);
        }
    }


    //开banner
    public void OpenBanner()
    {
        // Does nothing while opened is true, which CloseBanner sets. The banner is actually shown
        // in Banner once the async reply arrives.
        if (!isADsOpen)
            return;
        if (!opened)
        {

            SendQueryStateID(ADsID.OpenBannerTop, Banner);
            Debug.Log("OpenBanner");
        }
    }
    private void TimeManager()
    {
        float now = Time.realtimeSinceStartup;
        // Calls OpenBanner once every updateInterval seconds of real time. Because updateInterval
        // starts at 0, the first call comes on the first frame with positive elapsed time.
        if (now - lastInterval > updateInterval)
        {
            lastInterval = now;
            OpenBanner();
        }
    }
    public void Banner(Data message)
    {
        string state = message.state;
        // State 1 or 3 shows the banner and adopts timeInterval as the refresh period and act as
        // the period used after reply 150. float.Parse throws on a non-numeric field. Any other
        // state resets the period to 30 seconds.
        if (state == "1" || state == "3")
        {

            U3dCallSDK(ADsID.OpenBannerTop);
            updateTime = float.Parse(message.timeInterval);
            closedUpdateTime = float.Parse(message.act);
        }
        else
        {
            updateTime = 30;
        }
        updateInterval = updateTime;
    }
    //关闭Banner
    public void CloseBanner()
    {
        if (!isADsOpen)
            return;
        // opened blocks further OpenBanner calls, and index 0 stops the refresh timer in Update.
        opened = true;
        OpenBannerNow = true;
        index = 0;
        Debug.Log("关闭  Banner");
        U3dCallSDK(ADsID.CloseBanner);
    }
    //异步请求广告状态
    static Dictionary<string, GetStateFunc> listEvent = new Dictionary<string, GetStateFunc>();
    /// <summary>
    /// One pending callback is kept per id. A new query for the same id replaces the older
    /// callback, so only the latest caller is answered.
    /// </summary>
    public delegate void GetStateFunc(Data _message);
    public static void SendQueryStateID(string _id, GetStateFunc _callBackEvent)
    {
        if (listEvent.ContainsKey(_id))
        {
            listEvent[_id] = _callBackEvent;
        }
        else
        {
            listEvent.Add(_id, _callBackEvent);
        }
        try
        {
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }
            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }
            // p1 and p2 are taken from this fixed two-entry array, so both are sent as empty
            // strings.
            string[] strs = new string[] { string.Empty, string.Empty };
            string p1 = "strNull";
            string p2 = "strNull";
            if (strs != null && strs.Length == 1)
            {
                p1 = strs[0].ToString();
            }
            else if (strs != null && strs.Length == 2)
            {
                p1 = strs[0].ToString();
                p2 = strs[1].ToString();
            }
            U3dPlugin.CallStatic<string>("getAndRe", _id, p1, p2);
        }
        catch (Exception)
        {
            Debug.LogError("发送查询状态id 出错");
        }
    }
    public void ThreadGetState(string message)
    {
        // The JSON is parsed into Data, and the callback for its id runs and is then removed. An
        // unknown id only logs an error. Because removal comes after the call, a callback that
        // re-registers the same id loses that new registration.
        dataMessage = JsonUtility.FromJson<Data>(message);
        if (listEvent.ContainsKey(dataMessage.id))
        {
            listEvent[dataMessage.id](dataMessage);
            listEvent.Remove(dataMessage.id);
        }
        else
        {
            Debug.LogError("异步查询状态 出错");
        }

    }

    public void StartFifty()
    {
        // Adds scaled frame time while startTime is false. After waiteTime seconds it queries once
        // and sets startTime, which stops counting until reply 106 clears it again.
        if (startTime == false)
        {
            fiftyTime += Time.deltaTime;
            if (fiftyTime >= waiteTime)
            {
                SendQueryStateID(ADsID.InsertAD_01, Fifty);
                startTime = true;
                fiftyTime = 0;
                Debug.Log("50s显示一次广告");
            }
        }
    }
    void Fifty(Data message)
    {
        string state = message.state;
        Debug.Log("50秒状态" + state);
        if (state == "1" || state == "3")
        {
            // An accepted state pauses the game with timeScale 0 and shows the mask. Reply 106
            // restores timeScale 1 and hides the mask.
            if (MaskMgr._Instance)
            {
                MaskMgr._Instance.Show();
            }
            Time.timeScale = 0;
            waiteTime = float.Parse(message.timeInterval);
            U3dCallSDK(ADsID.InsertAD_01);
        }

    }

    public void KaiPing()
    {
        string state = UnityCallSDK.U3dCallSDKReturnString(ADsID.KaiPing)[0];

        if (state == "1" || state == "3")
        {
            UnityCallSDK.U3dCallSDK(ADsID.KaiPing);
            // KaiPingNumber is reported only while the stored flag is 0, which then becomes 1.
            // KaiPingTimes is reported on every accepted call.
            if (PlayerPrefs.GetInt("KaiPingNumber") == 0)
            {

                PlayerPrefs.SetInt("KaiPingNumber", 1);
                UnityCallSDK.U3dCallSDKGameProgress("KaiPingNumber", null, null, null, null);
            }
            UnityCallSDK.U3dCallSDKGameProgress("KaiPingTimes", null, null, null, null);
        }
    }
    /// <summary>
    /// 在首次打开页面后2分钟之后调用，调一次方法即可；调起时间调用Time.realtimeSinceStartup函数获取
    /// </summary>
    public void StartADsTimer()
    {
        // Runs only while the first-in-game flag is 0. After 120000 ms, DelayToOpenADs sets it to
        // 1, and Update requires that value before the timed interstitial counts.
        if (PlayerPrefs.GetInt(PlayerPrefsIDS.CheckFirstInGame) == 0)
        {
            Debug.Log("第一次打开游戏，2分钟之后再开广告");
            DelayADsTimer = TimerScheduler.AddTimer(120000, 0, DelayToOpenADs);
        }
    }
    void DelayToOpenADs()
    {
        TimerScheduler.RemoveTimer(DelayADsTimer);
        PlayerPrefs.SetInt(PlayerPrefsIDS.CheckFirstInGame, 1);
        Debug.Log("2分钟到了开启广告");
    }
    public void InformationBoard()
    {
        // This method and the GoTo* methods below share one pattern: query the id synchronously
        // and request it only when the first field is 1 or 3.
        string state = UnityCallSDK.U3dCallSDKReturnString(ADsID.InformationBoard)[0];

        if (state == "1" || state == "3")
        {
            UnityCallSDK.U3dCallSDK(ADsID.InformationBoard);
        }
    }


    /// <summary>
    /// 商城界面
    /// </summary>
    public void GoToShop()
    {
        string state = UnityCallSDK.U3dCallSDKReturnString(ADsID.GoToShop)[0];

        if (state == "1" || state == "3")
        {
            UnityCallSDK.U3dCallSDK(ADsID.GoToShop);
            Debug.Log("商城界面插屏");
        }
    }
    /// <summary>
    /// 步枪界面
    /// </summary>
    public void GoToMuskets()
    {
        string state = UnityCallSDK.U3dCallSDKReturnString(ADsID.GoToMuskets)[0];

        if (state == "1" || state == "3")
        {
            UnityCallSDK.U3dCallSDK(ADsID.GoToMuskets);
            Debug.Log("步枪界面插屏");
        }
    }
    /// <summary>
    /// 手枪界面
    /// </summary>
    public void GoToHandguns()
    {
        string state = UnityCallSDK.U3dCallSDKReturnString(ADsID.GoToHandguns)[0];

        if (state == "1" || state == "3")
        {
            UnityCallSDK.U3dCallSDK(ADsID.GoToHandguns);
            Debug.Log("手枪界面插屏");
        }
    }
    /// <summary>
    /// 飞镖界面
    /// </summary>
    public void GoToDarts()
    {
        string state = UnityCallSDK.U3dCallSDKReturnString(ADsID.GoToDarts)[0];

        if (state == "1" || state == "3")
        {
            UnityCallSDK.U3dCallSDK(ADsID.GoToDarts);
            Debug.Log("飞镖界面插屏");
        }
    }
    /// <summary>
    /// 游戏开始界面步枪
    /// </summary>
    public void GoToPlayGameMuskets()
    {
        string state = UnityCallSDK.U3dCallSDKReturnString(ADsID.GoToPlayGameMuskets)[0];

        if (state == "1" || state == "3")
        {
            UnityCallSDK.U3dCallSDK(ADsID.GoToPlayGameMuskets);
            Debug.Log("游戏开始界面插屏");
        }
    }
    /// <summary>
    /// 游戏开始界面手枪
    /// </summary>
    public void GoToPlayGameHandguns()
    {
        string state = UnityCallSDK.U3dCallSDKReturnString(ADsID.GoToPlayGameHandguns)[0];

        if (state == "1" || state == "3")
        {
            UnityCallSDK.U3dCallSDK(ADsID.GoToPlayGameHandguns);
            Debug.Log("游戏开始界面插屏");
        }
    }
    /// <summary>
    /// 游戏开始界面飞镖
    /// </summary>
    public void GoToPlayGameDarts()
    {
        string state = UnityCallSDK.U3dCallSDKReturnString(ADsID.GoToPlayGameDarts)[0];

        if (state == "1" || state == "3")
        {
            UnityCallSDK.U3dCallSDK(ADsID.GoToPlayGameDarts);
            Debug.Log("游戏开始界面插屏");
        }
    }
    /// <summary>
    /// 结算界面步枪
    /// </summary>
    public void GoToSettleMuskets()
    {
        string state = UnityCallSDK.U3dCallSDKReturnString(ADsID.GoToSettleMuskets)[0];

        if (state == "1" || state == "3")
        {
            UnityCallSDK.U3dCallSDK(ADsID.GoToSettleMuskets);
            Debug.Log("结算界面插屏");
        }
    }
    /// <summary>
    /// 结算界面手枪
    /// </summary>
    public void GoToSettleHandguns()
    {
        string state = UnityCallSDK.U3dCallSDKReturnString(ADsID.GoToSettleHandguns)[0];

        if (state == "1" || state == "3")
        {
            UnityCallSDK.U3dCallSDK(ADsID.GoToSettleHandguns);
            Debug.Log("结算界面插屏");
        }
    }
    /// <summary>
    /// 结算界面飞镖
    /// </summary>
    public void GoToSettleDarts()
    {
        string state = UnityCallSDK.U3dCallSDKReturnString(ADsID.GoToSettleDarts)[0];

        if (state == "1" || state == "3")
        {
            UnityCallSDK.U3dCallSDK(ADsID.GoToSettleDarts);
            Debug.Log("结算界面插屏");
        }
    }

    /// <summary>
    /// 设置界面
    /// </summary>
    public void GoToSetting()
    {
        string state = UnityCallSDK.U3dCallSDKReturnString(ADsID.GoToSetting)[0];

        if (state == "1" || state == "3")
        {
            UnityCallSDK.U3dCallSDK(ADsID.GoToSetting);
            Debug.Log("设置界面插屏");
        }
    }
    /// <summary>
    /// 步枪界面原版本穿锁界面
    /// </summary>
    public void PlayGame_MusketsMax_1()
    {

        // The stored counter is incremented and saved locally. The SDK receives only the key name
        // with empty arguments.
        int number = PlayerPrefs.GetInt("PlayGame_MusketsMax_1");
        number += 1;
        UnityCallSDK.U3dCallSDKGameProgress("PlayGame_MusketsMax_1", null, null, null, null);
        PlayerPrefs.SetInt("PlayGame_MusketsMax_1", number);

    }
    /// <summary>
    /// 手枪界面原版本穿锁界面
    /// </summary>
    public void PlayGame_HandgunsMax_1()
    {

        int number = PlayerPrefs.GetInt("PlayGame_HandgunsMax_1");
        number += 1;
        UnityCallSDK.U3dCallSDKGameProgress("PlayGame_HandgunsMax_1", null, null, null, null);
        PlayerPrefs.SetInt("PlayGame_HandgunsMax_1", number);

    }
    /// <summary>
    /// 飞镖界面原版本穿锁界面
    /// </summary>
    public void PlayGame_FrisbeeMax_1()
    {

        int number = PlayerPrefs.GetInt("PlayGame_FrisbeeMax_1");
        number += 1;
        UnityCallSDK.U3dCallSDKGameProgress("PlayGame_FrisbeeMax_1", null, null, null, null);
        PlayerPrefs.SetInt("PlayGame_FrisbeeMax_1", number);

    }
    public void GetCompanyName(string _companyName)
    {
        companyName = _companyName;
    }

    /// <summary>
    /// 安卓调用U3dSDK消息
    /// </summary>
    /// <param name="s"></param>
    public void SDKCallU3D(string s)
    {
        Debug.Log("ABCDE  收到消息：" + s);
        // Messages have the form id|payload. Without exactly one bar the payload is empty. Only
        // the part before the first bar selects the case, for example 802 in "802|0".
        if (!string.IsNullOrEmpty(s))
        {
            string[] strs = s.Split('|');
            string message = string.Empty;
            if (strs.Length == 2)
            {
                message = strs[1];
            }
            else
            {
                message = string.Empty;
            }
            Debug.Log("SDKCallU3D.strs[0]:" + strs[0]);
            switch (strs[0])
            {
                //Insert关闭
                case "106":
                    Time.timeScale = 1;
                    if (MaskMgr._Instance)
                    {
                        MaskMgr._Instance.Hide();
                    }
                    startTime = false;
                    break;
                case "150"://60秒后开启
                    // Switches the banner period to the act value from the last accepted banner
                    // reply, but only when that value is non-zero.
                    if (closedUpdateTime != 0)
                    {
                        updateInterval = closedUpdateTime;
                        Debug.Log("关闭60秒bannner");
                    }
                    break;
                case "151":
                    if (isBoardAds)
                    {
                        Instance.InformationBoard();
                    }
                    break;
                case "801":
                    // 801 and 802 differ only in isInitSucced. Both run KaiPing and then the init
                    // callback, which loads scene 1.
                    isInitSucced = true;
                    KaiPing();
                    InitAndroidAction();
                    Debug.Log("开屏801");
                    break;
                case "802":
                    isInitSucced = false;
                    KaiPing();
                    Debug.Log("开屏802");
                    InitAndroidAction();//里面的方法执行方法

                    break;

                //instal广告
                case "50":
                    // Replies 50, 51 and 52 run the UniversalAds callback, so UniversalAds must
                    // have set it beforehand.
                    UniversalAdsAction();
                    break;
                //开屏广告
                case "51":
                    UniversalAdsAction();
                    break;
                case "52":
                    UniversalAdsAction();
                    break;
                default:
                    break;


            }
        }
    }

    void Update()
    {
        if (timer > 0)
        {
            timer -= Time.unscaledDeltaTime;
            if (timer <= 0)
            {
                timeDone = true;
            }
        }

        // Pressing X simulates reply 802 and follows the same path as a failed init.
        if (Input.GetKeyDown(KeyCode.X))
        {
            SDKCallU3D("802|0");
        }


        if (Instance.index == -1)
        {
            TimeManager();
        }
        // The timed interstitial counts only once startTime is false (after reply 106) and the
        // first-in-game flag is set.
        if (Instance.startTime == false && PlayerPrefs.GetInt(PlayerPrefsIDS.CheckFirstInGame) != 0)
        {
            StartFifty();
        }

        // TimerScheduler advances here, so timers added by StartADsTimer fire only while this
        // object updates.
        TimerScheduler.Tick();
    }

}
/// <summary>
/// Function ids passed as funcName to the plugin calls. They also serve as keys in listEvent.
/// </summary>
class ADsID
{

    public static readonly string kefu = "100";
    public static readonly string DontOpen = "暂不开放";
    public static readonly string KaiPing = "103";
    public static readonly string InformationBoard = "132";  //资讯界面插屏Id
    public static readonly string GoToShop = "118";  //商店插屏Id
    public static readonly string GoToMuskets = "119";  //步枪界面插屏Id
    public static readonly string GoToHandguns = "120";  //手枪界面插屏Id
    public static readonly string GoToDarts = "121";  //飞镖界面插屏Id
    public static readonly string GoToPlayGameMuskets = "122";  //游戏开始界面插屏Id(为步枪模式)
    public static readonly string GoToPlayGameHandguns = "123";  //游戏开始界面插屏Id(为手枪模式)
    public static readonly string GoToPlayGameDarts = "124";  //游戏开始界面插屏Id(为飞镖模式)
    public static readonly string GoToSettleMuskets = "125";  //结算界面插屏Id(为步枪模式)
    public static readonly string GoToSettleHandguns = "127";  //结算界面插屏Id(为手枪模式)
    public static readonly string GoToSettleDarts = "128";  //结算界面插屏Id(为飞镖模式)
    public static readonly string GoToSetting = "140";  //设置界面插屏ID
    public static readonly string OpenBannerTop = "104";  //OpenBanner
    public static readonly string OpenBannerBottom = "126";  //OpenBanner
    public static readonly string CloseBanner = "112";  //Close
    public static readonly string InsertAD_01 = "106";  //InsertAD
    public static readonly string initAndroid = "800";

}

public class PlayerPrefsIDS
{
    // 首次打开游戏时的标记
    public static readonly string CheckFirstInGame = "CheckFirstInGame";
    // 通关数
    public static readonly string CommonLevel = "Level";
    // 双倍血清结束时间
    public static readonly string DoubleCoinDNA = "DoubleCoinDNATime";
}
