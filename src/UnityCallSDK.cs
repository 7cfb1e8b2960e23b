/*
 * Bridges the game and an Android Java plugin class. Static helpers create the shared U3dPlugin
 * handle on first use and pass string arguments to its static methods; SDKCallU3D, ThreadGetState
 * and GetCompanyName receive string messages addressed to the object name "UnityCallSDK" that
 * Awake sets. Awake makes this a persistent singleton and starts both Android init and the
 * first-launch ad delay; the "801"/"802" reply shows the splash and then runs StartGame, which
 * loads scene 1 and enables banner timing. Ad checks are either synchronous through
 * U3dCallSDKReturnString, where "1" or "3" means go ahead, or asynchronous through
 * SendQueryStateID, whose callback waits in listEvent until ThreadGetState delivers the JSON
 * answer.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UnityCallSDK : MonoBehaviour
{
    // 安卓
    [HideInInspector]
    public readonly bool isADsOpen = true;

    public int mapId;
    public int levelId;

    /// <summary>
    /// Static countdown in seconds, decremented in Update with unscaled time so it keeps running
    /// while Time.timeScale is 0; timeDone turns true on the frame it reaches zero and is not reset
    /// in this class.
    /// </summary>
    public static float timer;
    public static bool timeDone;
    /// <summary>
    /// Assigned in Awake; static helpers and InitManager reach the component through it, and a
    /// second instance's Awake would replace it.
    /// </summary>
    public static UnityCallSDK Instance;
    public float hitNumber;

    public int currentSceneIndex;
    [HideInInspector]
    public bool loadingDoing;

    /// <summary>
    /// Seconds between banner queries, taken from an accepted banner answer or reset to 30; Banner
    /// copies it into updateInterval, which TimeManager reads.
    /// </summary>
    private float updateTime = 30f;
    private int bannerState = -1;

    private static AndroidJavaClass U3dPlugin;
    private const string SDK_JAVA_CLASS = "com.obritra.sdk.U3dPlugin"; // 确定SDK java类的路径

    public string stageId;
    public string selectingDifficulty;

    public bool isPaush;
    public int num;

    public bool isStartTime = false;

    public int eightNumber;
    public bool isStartTimeEight = false;

    private Thread threadEight;

    public float lastInterval;
    private float updateInterval;

    System.Action _closeUI;
    public bool isOffOrOn;
    public int soundState = -1;
    public int musicState = -1;
    /// <summary>
    /// -1 lets Update run TimeManager's banner timing; StartAndroidInit sets 0, StartGame sets -1,
    /// and CloseBanner sets 0 again.
    /// </summary>
    public int index = -1;

    public bool isInitSucced = false; //初始化信息

    // 保护 显示屏渲染结束之后再显示
    public bool startProtection = false;

    // 安卓回调的一个Action;
    public System.Action InitAndroidAction;

    // 安卓回调的一个Action;
    System.Action UniversalAdsAction;

    // 开屏回调
    public System.Action KaiPingAction;

    // 获取各种状态
    public delegate void GetStateFunc(Data _message);

    /// <summary>
    /// Pending asynchronous queries, one callback per id; an entry is removed once ThreadGetState
    /// has delivered its answer.
    /// </summary>
    private static Dictionary<string, GetStateFunc> listEvent = new Dictionary<string, GetStateFunc>();

    [HideInInspector]
    public bool isLoading;

    // 判断是否播放过一次banner
    public bool opened = false;

    // 关闭之后01计时
    private float closedUpdateTime = 0;

    /// <summary>
    /// 枪王
    /// </summary>
    public bool OpenBannerNow = false;

    public bool isStart = false;

    private Data dataMessage;

    public float fiftyTime = 0;
    /// <summary>
    /// Seconds of scaled play before the interstitial query; starts at 50 and is replaced by each
    /// accepted answer's timeInterval.
    /// </summary>
    private float waiteTime = 50;
    /// <summary>
    /// While true the interstitial countdown in StartFifty is halted; it starts true and becomes
    /// false from InitManager.StartGame or when a "106" message arrives.
    /// </summary>
    public bool startTime = true;

    private uint DelayADsTimer;

    private uint timr1;
    public bool isGuard;
    public bool isOnceAdsEight = true;
    public bool isOpen = true;

    private void Awake()
    {
        // Instance is set first because StartAndroidInit goes through it; DontDestroyOnLoad keeps
        // the object alive across the scene load StartGame triggers.
        Instance = this;
        DontDestroyOnLoad(gameObject);
        gameObject.name = "UnityCallSDK";
        StartAndroidInit();
        StartADsTimer();
    }

    void StartAndroidInit()
    {
        // index 0 keeps banner timing off until StartGame sets it to -1.
        Instance.InitAndroid(InitSucced);
        Instance.index = 0;
    }

    /// <summary>
    /// Runs as InitAndroidAction after "801" or "802"; either result starts the game.
    /// </summary>
    void InitSucced()
    {
        Debug.Log("初始化完成>>>>>>>>>>>>>" + Instance.isInitSucced);
        if (Instance.isInitSucced)
        {
            Debug.Log("初始化安卓成功");
            StartGame();
        }
        else
        {
            StartGame();
        }
    }

    void StartGame()
    {
        Debug.Log("跳转场景");
        // Loads build index 1; this object survives because of DontDestroyOnLoad, and index -1
        // switches on TimeManager in Update.
        SceneManager.LoadScene(1);
        Instance.index = -1;
        Instance.startProtection = true;
    }

    public void Init()
    {
        gameObject.name = "UnityCallSDK";
    }
    private static void test()
    {
        Debug.Log(" 测试");
    }

    public static void U3dCallSDK(string funcName, params object[] obj)
    {
        Debug.Log(funcName + "   检查");
        // The code "113" additionally sets loadingDoing before the call.
        if (funcName == "113")
        {
            Instance.loadingDoing = true;
        }

        try
        {
            // str is only used for the log line; the Java call receives at most two of the
            // arguments.
            string str = string.Empty;
            if (obj != null)
            {
                if (obj.Length > 0)
                {
                    for (int i = 0; i < obj.Length; i++)
                    {
                        str += obj[i].ToString() + ",";
                    }
                }
            }

            Debug.Log(funcName + ":" + str);
            // The AndroidJavaClass handle is created on first use and cached in the static field
            // shared by every helper.
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }

            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }

            // Unused slots are sent as "strNull"; only one or two arguments are forwarded, so with
            // none, or three or more, both stay "strNull". Example: U3dCallSDK("104") sends
            // ("104", "strNull", "strNull").
            string param1 = "strNull";
            string param2 = "strNull";
            if (obj != null)
            {
                if (obj.Length == 1)
                {
                    param1 = obj[0].ToString();
                }
                else if (obj.Length == 2)
                {
                    param1 = obj[0].ToString();
                    param2 = obj[1].ToString();
                }
            }

            U3dPlugin.CallStatic("U3dCallIOS", funcName, param1, param2);
        }
        catch (System.Exception ex)
        {
            // Failures inside the try, including ToString on a null argument, are logged and not
            // rethrown.
            Debug.Log("not find func" + ex);
        }
    }

    public static void U3dCallSDKGameProgress(string funcName, string arg1 = null, string arg2 = null, string arg3 = null, string arg4 = null)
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
            // Null arguments become empty strings, so the Java method always receives five
            // strings.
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
        catch (System.Exception ex)
        {
            Debug.Log("not find func" + ex);
        }
    }

    /// <summary>
    /// 专用于直营SDK
    /// </summary>
    /// <param name="key"></param>
    public static void U3dCallSDKGameProgressZYSDK(string key, string value)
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

            U3dPlugin.CallStatic("getGameProgressZYSDK", key, value);
        }
        catch (System.Exception ex)
        {
            Debug.Log("not find func" + ex);
        }
    }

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

            // Same argument packing as U3dCallSDK: one or two arguments are forwarded, otherwise
            // "strNull".
            string param1 = "strNull";
            string param2 = "strNull";
            if (obj != null)
            {
                if (obj.Length == 1)
                {
                    param1 = obj[0].ToString();
                }
                else if (obj.Length == 2)
                {
                    param1 = obj[0].ToString();
                    param2 = obj[1].ToString();
                }
            }

            // The Java reply is comma-separated; callers read element 0 as the state.
            return U3dPlugin.CallStatic<string>("U3dCallIOSBackString", funcName, param1, param2).Split(',');
        }
        catch (System.Exception)
        {
            // On any failure, including a null reply, the result is {"0"}, which every caller here
            // treats as not permitted because they only proceed on "1" or "3".
            Debug.Log("not find func");
            return "0".Split(',');
        }
    }

    /// <summary>
    /// 各平台给安卓发消息 判读渠道
    /// </summary>
    /// <param name="id">方法名</param>
    /// <param name="obj">参数</param>
    public static void U3dCallFireBase(string id, string parameter, params object[] obj)
    {
        try
        {
            string str = string.Empty;
            if (obj != null)
            {
                if (obj.Length > 0)
                {
                    for (int i = 0; i < obj.Length; i++)
                    {
                        str += obj[i].ToString() + ",";
                    }
                }
            }

            Debug.Log(id + ":" + str);
            if (U3dPlugin == null)
            {
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            }

            if (U3dPlugin == null)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }

            // Up to three extra arguments are forwarded; four or more leave all three as
            // "strNull".
            string param1 = "strNull";
            string param2 = "strNull";
            string param3 = "strNull";
            if (obj != null)
            {
                if (obj.Length == 1)
                {
                    param1 = obj[0].ToString();
                }
                else if (obj.Length == 2)
                {
                    param1 = obj[0].ToString();
                    param2 = obj[1].ToString();
                }
                else if (obj.Length == 3)
                {
                    param1 = obj[0].ToString();
                    param2 = obj[1].ToString();
                    param3 = obj[2].ToString();
                }
            }

            // Sent to the same getGameProgress method as U3dCallSDKGameProgress, with parameter in
            // the second slot.
            U3dPlugin.CallStatic("getGameProgress", id, parameter, param1, param2, param3);
        }
        catch (System.Exception ex)
        {
            Debug.Log("not find func" + ex);
        }
    }

    /// <summary>
    /// 定时器
    /// </summary>
    public void StartTime()
    {
        // Background thread counts num down once per second; the thread is not stored, so
        // StopThread cannot end it.
        Thread thread = new Thread(new ThreadStart(ThreadTime));
        thread.Start();
    }

    void ThreadTime()
    {
        while (true)
        {
            Thread.Sleep(1000);

            // Checked after each one-second sleep, so a start of 0 ends after one second and a
            // start of n takes about n+1 seconds: 2 becomes 1, then 0, then the thread ends.
            if (num == 0)
            {
                Thread.CurrentThread.Abort();
                return;
            }

            num--;
        }
    }

    // 8秒定时器
    public void StartTimeEight()
    {
        // Same countdown on eightNumber; the thread is kept so StopThread can abort it.
        threadEight = new Thread(new ThreadStart(ThreadTimeEight));
        threadEight.Start();
    }

    void ThreadTimeEight()
    {
        while (true)
        {
            Thread.Sleep(1000);

            if (eightNumber == 0)
            {
                Thread.CurrentThread.Abort();
                return;
            }

            eightNumber--;
        }
    }

    public void StopThread()
    {
        if (threadEight != null)
            threadEight.Abort();
        Debug.Log("停止线程");
    }


    public void U3dCallSDKAction(System.Action closeUI, string funcName)
    {
        // funcName is also sent as the first argument, so U3dCallSDKAction(a, "x") sends ("x",
        // "x", "strNull").
        _closeUI = closeUI;
        U3dCallSDK(funcName, funcName);
    }


    // 初始化安卓
    public void InitAndroid(System.Action _InitAndroid)
    {
        // Only the latest callback is kept; SDKCallU3D runs it on "801" or "802".
        InitAndroidAction = _InitAndroid;
        U3dCallSDK(ADsID.initAndroid);
    }

    // 发送询问 专用AD_ID 回调Action
    public void UniversalAds(string adsId, System.Action _UniversalAdsAction)
    {
        // Synchronous check where only "1" proceeds, unlike the "1"/"3" rule elsewhere; the stored
        // action runs when SDKCallU3D gets "51" to "56", and a later call replaces it.
        string state = U3dCallSDKReturnString(adsId)[0];
        Debug.Log("_state>>>>>>>>>>>>>>>" + state);
        if (state == "1")
        {
            Debug.Log("adsId>>>>>>>>>>>>>>>" + adsId);
            UniversalAdsAction = _UniversalAdsAction;
            U3dCallSDK(adsId);
        }
    }

    // 短条
    public void OpenBanner()
    {
        if (!isADsOpen)
        {
            return;
        }

        // opened is set by CloseBanner, after which no further banner queries are sent.
        if (!opened)
        {
            SendQueryStateID(ADsID.OpenBannerTop, Banner);
            Debug.Log("OpenBanner");
        }
    }

    void TimeManager()
    {
        // Runs each frame while index is -1 and uses real time, so pauses under timeScale 0 still
        // count. Example: updateInterval 30 and lastInterval 100 send the next query once realtime
        // passes 130.
        float t = Time.realtimeSinceStartup;
        if (t - lastInterval > updateInterval)
        {
            lastInterval = t;
            OpenBanner();
        }
    }

    public void Banner(Data message)
    {
        string state = message.state;
        // State "1" or "3" shows the banner and adopts the answer's intervals; anything else falls
        // back to 30 seconds. float.Parse throws on non-numeric text, and the exception propagates
        // back into ThreadGetState.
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

    public void CloseBanner()
    {
        if (!isADsOpen)
        {
            return;
        }

        // opened blocks OpenBanner and index 0 stops TimeManager, so banners stay off after this.
        opened = true;

        // 枪王特例
        OpenBannerNow = true;
        index = 0;
        Debug.Log("关闭  Banner");
        U3dCallSDK(ADsID.CloseBanner);
    }

    /// <summary>
    /// 询问各种状态
    /// </summary>
    /// <param name="_id">白名单ID 发送哪个广告的 ID</param>
    /// <param name="_callBackEvent">回调函数</param>
    public static void SendQueryStateID(string _id, GetStateFunc _callBackEvent)
    {
        // Registering an id that is still pending replaces its callback, so only the last caller
        // is answered.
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

            // obj is always two empty strings, so the Java side receives empty parameters rather
            // than "strNull".
            string[] obj = { string.Empty, string.Empty };
            string param1 = "strNull", param2 = "strNull";
            if (obj != null)
            {
                if (obj.Length == 1)
                {
                    param1 = obj[0].ToString();
                }
                else if (obj.Length == 2)
                {
                    param1 = obj[0].ToString();
                    param2 = obj[1].ToString();
                }
            }

            // The returned string is ignored; the answer arrives later through ThreadGetState. If
            // this call fails, the callback stays registered.
            U3dPlugin.CallStatic<string>("getAndRe", _id, param1, param2);
        }
        catch (System.Exception)
        {
            Debug.LogError("发送查询状态id 出错");
        }
    }

    /// <summary>
    /// 异步返回数据
    /// </summary>
    /// <param name="message"></param>
    public void ThreadGetState(string message)
    {
        // JsonUtility fills a Data object whose id selects the callback, which runs once and is
        // then removed; if the callback throws, the entry is not removed.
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

    /// <summary>
    /// 50秒 显示广告
    /// </summary>
    public void StartFifty()
    {
        // Called from Update; Time.deltaTime is scaled, so nothing accumulates while timeScale is
        // 0. Example: at 60 frames per second, 50 seconds takes about 3000 frames.
        if (!startTime)
        {
            fiftyTime += Time.deltaTime;
            if (fiftyTime >= waiteTime)
            {
                SendQueryStateID(ADsID.InsertAD_01, Fifty);
                // startTime true halts the countdown, and counting restarts only when a "106"
                // message clears it.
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
            if (MaskMgr._Instance)
            {
                MaskMgr._Instance.Show();
            }
            // Gameplay is frozen under the mask while the interstitial plays; "106" in SDKCallU3D
            // restores timeScale 1 and hides the mask.
            Time.timeScale = 0;
            waiteTime = float.Parse(message.timeInterval);
            U3dCallSDK(ADsID.InsertAD_01);
        }
    }


    /// <summary>
    /// 开屏
    /// </summary>
    public void KaiPing()
    {
        // The splash is shown only on "1" or "3"; KaiPingNumber is reported once while its
        // PlayerPrefs key is unset, and KaiPingTimes on every splash shown.
        string state = U3dCallSDKReturnString(ADsID.KaiPing)[0];
        if (state == "1" || state == "3")
        {
            U3dCallSDK(ADsID.KaiPing);
            if (PlayerPrefs.GetInt("KaiPingNumber") == 0)
            {
                PlayerPrefs.SetInt("KaiPingNumber", 1);
                U3dCallSDKGameProgress("KaiPingNumber");
            }
            U3dCallSDKGameProgress("KaiPingTimes");
        }
    }

    public void StartADsTimer()
    {
        // CheckFirstInGame 0 marks a first launch; the interstitial countdown in Update stays off
        // until DelayToOpenADs sets it to 1 after 120 000 ms, and closing the game before then
        // schedules the delay again on the next launch.
        if (PlayerPrefs.GetInt(PlayerPrefsIDS.CheckFirstInGame) == 0)
        {
            Debug.Log("第一次打开游戏，2分钟之后再开广告");
            DelayADsTimer = TimerScheduler.AddTimer(120 * 1000, 0, DelayToOpenADs);
        }
    }

    private void DelayToOpenADs()
    {
        // The timer is removed inside its own callback and the flag is persisted, so this runs
        // once.
        TimerScheduler.RemoveTimer(DelayADsTimer);
        PlayerPrefs.SetInt(PlayerPrefsIDS.CheckFirstInGame, 1);
        Debug.Log("2分钟到了开启广告");
    }

    /// <summary>
    /// Set by InitManager.StartGame; gates the "151" reaction in SDKCallU3D.
    /// </summary>
    public bool isBoardAds;

    // 通知栏
    public void InformationBoard()
    {
        // This and each interface method below query the state of their ADsID code synchronously,
        // then send the same code as a command when the state is "1" or "3".
        string state = U3dCallSDKReturnString(ADsID.InformationBoard)[0];
        if (state == "1" || state == "3")
        {
            U3dCallSDK(ADsID.InformationBoard);
        }
    }

    // 设置 接口展示
    public void GoToSetting()
    {
        string state = U3dCallSDKReturnString(ADsID.GoToSetting)[0];
        if (state == "1" || state == "3")
        {
            U3dCallSDK(ADsID.GoToSetting);
        }
    }

    // 成就 接口展示
    public void GoToAchievement()
    {
        string state = U3dCallSDKReturnString(ADsID.GoToAchievement)[0];
        if (state == "1" || state == "3")
        {
            U3dCallSDK(ADsID.GoToAchievement);
        }
    }

    // 音乐 接口展示
    public void GoToMusic()
    {
        string state = U3dCallSDKReturnString(ADsID.GoToMusic)[0];
        if (state == "1" || state == "3")
        {
            U3dCallSDK(ADsID.GoToMusic);
        }
    }

    // 商店 接口展示
    public void GoToShop()
    {
        string state = U3dCallSDKReturnString(ADsID.GoToShop)[0];
        if (state == "1" || state == "3")
        {
            U3dCallSDK(ADsID.GoToShop);
        }
    }

    // 游戏设置 接口展示
    public void GoToGameSetting()
    {
        string state = U3dCallSDKReturnString(ADsID.GoToGameSetting)[0];
        if (state == "1" || state == "3")
        {
            U3dCallSDK(ADsID.GoToGameSetting);
        }
    }

    // 任务 接口展示
    public void GoToMission()
    {
        string state = U3dCallSDKReturnString(ADsID.GoToMission)[0];
        if (state == "1" || state == "3")
        {
            U3dCallSDK(ADsID.GoToMission);
        }
    }

    // 中心点 接口展示
    public void GoToDot()
    {
        string state = U3dCallSDKReturnString(ADsID.GoToDot)[0];
        if (state == "1" || state == "3")
        {
            U3dCallSDK(ADsID.GoToDot);
        }
    }

    // 枪支 接口展示
    public void GoToWeapons()
    {
        string state = U3dCallSDKReturnString(ADsID.GoToWeapons)[0];
        if (state == "1" || state == "3")
        {
            U3dCallSDK(ADsID.GoToWeapons);
        }
    }

    public string companyName;

    // 接收安卓发送的渠道包名
    public void GetCompanyName(string _companyName)
    {
        companyName = _companyName;
    }

    // 安卓收到回调信息
    public void SDKCallU3D(string s)
    {
        Debug.Log("ABCDE  收到消息：" + s);
        if (!string.IsNullOrEmpty(s))
        {
            // Messages are "code|payload"; the payload is kept only when exactly one '|' is
            // present, and strs[0] picks the case. Example: "802|0" gives code "802".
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
                /*安卓广告回调*/
                case "106":
                    /*插屏关闭恢复*/
                    Time.timeScale = 1f;
                    // Ends the interstitial started by Fifty: time resumes, the mask hides, and
                    // startTime false restarts the 50-second count.
                    if (MaskMgr._Instance)
                    {
                        MaskMgr._Instance.Hide();
                    }
                    startTime = false;
                    break;
                case "150":
                    /*小banner广告关闭*/
                    if (closedUpdateTime != 0)
                    {
                        updateInterval = closedUpdateTime;
                        Debug.Log("关闭60秒bannner");
                    }
                    break;
                /*信息公示栏*/
                case "151":
                    // 信息可见
                    if (isBoardAds)
                    {
                        Instance.InformationBoard();
                    }
                    break;
                // 801 and 802 differ only in isInitSucced; both show the splash first and then run
                // the init callback.
                case "801":
                    isInitSucced = true;
                    KaiPing();
                    InitAndroidAction();
                    Debug.Log("开屏801");
                    break;
                case "802":
                    isInitSucced = false;
                    KaiPing();
                    Debug.Log("开屏802");
                    InitAndroidAction();
                    break;
                // Codes 51 to 56 all complete the action stored by UniversalAds.
                case "51":
                    UniversalAdsAction();
                    break;
                case "52":
                    UniversalAdsAction();
                    break;
                case "53":
                    UniversalAdsAction();
                    break;
                case "54":
                    UniversalAdsAction();
                    break;
                case "55":
                    UniversalAdsAction();
                    break;
                case "56":
                    UniversalAdsAction();
                    break;
                default:
                    break;
            }
        }
    }

    private void Update()
    {
        if (timer > 0)
        {
            timer -= Time.unscaledDeltaTime;
            if (timer <= 0)
            {
                timeDone = true;
            }
        }

        // X feeds a synthetic "802|0" message, running the init-failed path as if it came from
        // Android.
        if (Input.GetKeyDown(KeyCode.X))
        {
            SDKCallU3D("802|0");
        }

        if (Instance.index == -1)
        {
            TimeManager();
        }

        // Interstitial timing runs only after the first-launch delay has set CheckFirstInGame.
        if (!Instance.startTime)
        {
            if (PlayerPrefs.GetInt(PlayerPrefsIDS.CheckFirstInGame) != 0)
            {
                StartFifty();
            }
        }

        // Advances TimerScheduler each frame; the first-launch delay fires from here.
        TimerScheduler.Tick();
    }
}

/// <summary>
/// Codes used as funcName or query id; the same codes come back as the first field in SDKCallU3D,
/// as "106" does after an interstitial.
/// </summary>
internal class ADsID
{
    public static readonly string kefu = "100"; //客服
    public static readonly string DontOpen = "暂不开放"; //到时间再开
    public static readonly string KaiPing = "103"; //开屏广告
    public static readonly string InformationBoard = "132"; //信息公示栏更新
    public static readonly string GoToSetting = "119"; //去设置
    public static readonly string GoToAchievement = "118"; //去成就
    public static readonly string GoToMusic = "120"; //去音乐
    public static readonly string GoToShop = "121"; //去商店
    public static readonly string GoToGameSetting = "122"; //去游戏设置
    public static readonly string GoToMission = "123"; //去任务
    public static readonly string GoToDot = "124"; //去中心点
    public static readonly string GoToWeapons = "125"; //换枪
    public static readonly string OpenBannerTop = "104"; //打开小Banner Top
    public static readonly string OpenBannerBottom = "126"; //打开小banner bottom
    public static readonly string CloseBanner = "112"; //关闭小banner
    public static readonly string InsertAD_01 = "106"; //插屏广告
    public static readonly string initAndroid = "800"; //初始化
}
