/*
 * Turns on the jiankang object, asks UnityCallSDK.Instance to initialise Android after half a
 * second, and starts the game once from the init callback. StartGame is guarded by the shared
 * startProtection flag and schedules Hide three seconds later, which loads MainScene and switches
 * both objects off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InitManager : MonoBehaviour
{
    public GameObject jiankang;
    public GameObject _loading;

    void Awake()
    {
        if (jiankang)
        {
            jiankang.SetActive(true);
        }
        Invoke("StartAndroidInit", 0.5f);
    }

    void Test()
    {

    }

    void Start()
    {
        // GetInt returns 0 for a missing key, so this event is sent only on the first launch;
        // HealthPageTimes is sent on every launch.
        if (PlayerPrefs.GetInt("HealthPageNumber") == 0)
        {
            PlayerPrefs.SetInt("HealthPageNumber", 1);
            UnityCallSDK.U3dCallSDKGameProgress("HealthPageNumber");
        }
        UnityCallSDK.U3dCallSDKGameProgress("HealthPageTimes");
    }

    void Hide()
    {
        SceneManager.LoadScene("MainScene");
        if (jiankang)
        {
            jiankang.SetActive(false);
        }
        if (_loading)
        {
            _loading.SetActive(false);
        }
    }

    void StartAndroidInit()
    {
        // InitSucced is stored as InitAndroidAction and runs when the SDK answers "801" or "802".
        UnityCallSDK.Instance.InitAndroid(InitSucced);
    }

    void InitSucced()
    {
        if (UnityCallSDK.Instance.isInitSucced)
        {
            Debug.Log("初始化安卓成功");
            StartGame();
            // 确保屏蔽开屏
            UnityCallSDK.U3dCallSDK("101");
        }
        else
        {
            StartGame();
            UnityCallSDK.U3dCallSDK("101");
        }
    }

    void StartGame()
    {
        if (!UnityCallSDK.Instance.startProtection)
        {
            UnityCallSDK.Instance.isBoardAds = true;
            Debug.Log("跳转场景");
            Invoke("Hide", 3);
            UnityCallSDK.Instance.startProtection = true;
            UnityCallSDK.Instance.lastInterval = Time.realtimeSinceStartup;
            UnityCallSDK.Instance.startTime = false;
        }
    }

    void Func()
    {
        StartGame();
    }
}
