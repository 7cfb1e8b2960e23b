using System.Linq;
using System.Threading;
using com.obritra.sdk;
using UnityEngine;
using Xunit;

public class BridgeTests : SceneTest
{
    private readonly UnityCallSDK sdk;

    public BridgeTests()
    {
        // Woken as Unity wakes it; the first frames bring the init reply, which puts it in scene 1
        // with the banner cycle on.
        sdk = new GameObject("UnityCallSDK").AddComponent<UnityCallSDK>();
    }

    /// <summary>
    /// Counts exact call strings, so argument formatting matters: getAndRe queries the state and
    /// U3dCallIOS shows.
    /// </summary>
    private static int Count(string call)
    {
        return U3dPlugin.Calls.Count(c => c == call);
    }

    /// <summary>
    /// Takes an absolute time on the unscaled clock. Interstitials set timeScale to 0, and scaled
    /// time would then stall.
    /// </summary>
    private static void RunTo(float seconds)
    {
        Engine.Run(seconds - Time.unscaledTime);
    }

    private static GameObject MaskScene()
    {
        var mask = new GameObject("mask");
        // The mask starts hidden, so its activation shows the freeze.
        mask.SetActive(false);
        Set(Make<MaskMgr>(), "m_Mask", mask).gameObject.SetActive(true);
        return mask;
    }

    [Fact]
    public void BannerIsQueriedAndShownEveryTimeIntervalUntilClosed()
    {
        RunTo(1);
        int queries = Count("getAndRe(104,,)");
        Assert.InRange(queries, 1, 3);
        Assert.Equal(1, Count("U3dCallIOS(104,strNull,strNull)"));

        // No second query by 45 s and one by 47 s puts the banner interval between those times.
        RunTo(45);
        Assert.Equal(queries, Count("getAndRe(104,,)"));
        RunTo(47);
        Assert.Equal(queries + 1, Count("getAndRe(104,,)"));
        Assert.Equal(2, Count("U3dCallIOS(104,strNull,strNull)"));

        // Closing sends 112 and ends the cycle: no query follows, even by 200 s.
        sdk.CloseBanner();
        Assert.Contains("U3dCallIOS(112,strNull,strNull)", U3dPlugin.Calls);
        RunTo(200);
        Assert.Equal(queries + 1, Count("getAndRe(104,,)"));
    }

    [Fact]
    public void BannerNotReadyRetriesAfterThirtySecondsAndReply150TakesTheActInterval()
    {
        // State "0" means not ready: nothing is shown and the query repeats 30 s later.
        U3dPlugin.States["104"] = "0";
        RunTo(1);
        int queries = Count("getAndRe(104,,)");
        Assert.Equal(0, Count("U3dCallIOS(104,strNull,strNull)"));
        RunTo(32);
        Assert.Equal(queries + 1, Count("getAndRe(104,,)"));

        // A shown banner records its act interval; reply 150 (banner closed) switches to it.
        U3dPlugin.States["104"] = "3";
        RunTo(62);
        Assert.Equal(queries + 2, Count("getAndRe(104,,)"));
        sdk.SDKCallU3D("150");
        // After reply 150 the next query waits the recorded act interval, between 50 and 61 s,
        // instead of 30.
        RunTo(62 + 50);
        Assert.Equal(queries + 2, Count("getAndRe(104,,)"));
        RunTo(62 + 61);
        Assert.Equal(queries + 3, Count("getAndRe(104,,)"));
    }

    [Fact]
    public void FirstLaunchWaitsTwoMinutesThenInterstitialsFreezeTheGameEveryInterval()
    {
        // The count is on, as the startup screen leaves it; the main scene holds the mask.
        RunTo(1);
        sdk.startTime = false;
        GameObject mask = MaskScene();

        // The CheckFirstInGame flag flips at two minutes. The first interstitial query follows 50
        // s later, near 170.1 s.
        RunTo(119);
        Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsIDS.CheckFirstInGame));
        RunTo(121);
        Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsIDS.CheckFirstInGame));
        RunTo(170.05f);
        Assert.Equal(0, Count("getAndRe(106,,)"));
        RunTo(170.25f);
        Assert.Equal(1, Count("getAndRe(106,,)"));

        // The state answer freezes the game behind the mask and shows the interstitial.
        RunTo(170.45f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(mask.activeSelf);
        Assert.Equal(1, Count("U3dCallIOS(106,strNull,strNull)"));

        // Closing it (reply 106) unfreezes and counts the new interval (45 s) again.
        RunTo(170.65f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(mask.activeSelf);
        // Counted from the close near 170.6 s, the 45 s interval puts the next query near 215.6 s.
        RunTo(214);
        Assert.Equal(1, Count("getAndRe(106,,)"));
        RunTo(217);
        Assert.Equal(2, Count("getAndRe(106,,)"));
    }

    [Fact]
    public void InterstitialNotReadyStopsTheCycleAndAMissingMaskIsSkipped()
    {
        // Already past the first launch, so there is no two-minute wait and the first interstitial
        // comes at about 50 s.
        PlayerPrefs.SetInt(PlayerPrefsIDS.CheckFirstInGame, 1);
        sdk.startTime = false;
        // No mask exists here, yet the freeze and unfreeze still happen.
        RunTo(50.35f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Count("U3dCallIOS(106,strNull,strNull)"));
        RunTo(51);
        Assert.Equal(1, Time.timeScale);

        // State "2" stops the cycle: one more query near 96 s shows nothing and no query follows.
        U3dPlugin.States["106"] = "2";
        RunTo(200);
        Assert.Equal(2, Count("getAndRe(106,,)"));
        Assert.Equal(1, Count("U3dCallIOS(106,strNull,strNull)"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RewardedAdCallsBackOnItsReplyOnlyWhenReady()
    {
        U3dPlugin.Calls.Clear();
        int rewards = 0;
        sdk.UniversalAds("53", () => rewards++);
        Assert.Contains("U3dCallIOS(53,strNull,strNull)", U3dPlugin.Calls);
        Assert.Equal(0, rewards);
        // The reward runs only on the reply, not on the show call.
        Engine.Run(0.5f);
        Assert.Equal(1, rewards);

        // State "0" skips both the show call and the reward.
        U3dPlugin.States["53"] = "0";
        sdk.UniversalAds("53", () => rewards++);
        Engine.Run(0.5f);
        Assert.Equal(1, Count("U3dCallIOS(53,strNull,strNull)"));
        Assert.Equal(1, rewards);
    }

    [Fact]
    public void PlacementScreensShowOnlyForStatesOneAndThree()
    {
        var screens = new System.Action[] { sdk.GoToSetting, sdk.GoToAchievement, sdk.GoToMusic, sdk.GoToShop, sdk.GoToGameSetting, sdk.GoToMission, sdk.GoToDot, sdk.GoToWeapons, sdk.InformationBoard };
        var ids = new[] { "119", "118", "120", "121", "122", "123", "124", "125", "132" };
        foreach (string state in new[] { "1", "3", "0", "2" })
        {
            U3dPlugin.Calls.Clear();
            foreach (string id in ids)
                U3dPlugin.States[id] = state;
            foreach (System.Action show in screens)
                show();
            var shown = ids.Where(id => U3dPlugin.Calls.Contains("U3dCallIOS(" + id + ",strNull,strNull)"));
            // States "0" and "2" show no placement screen.
            Assert.Equal(state == "1" || state == "3" ? ids : new string[0], shown);
        }
    }

    [Fact]
    public void Reply151ShowsTheInformationBoardOnlyWhileBoardAdsAreOn()
    {
        U3dPlugin.Calls.Clear();
        sdk.SDKCallU3D("151");
        Assert.Equal(0, Count("U3dCallIOS(132,strNull,strNull)"));
        // Reply 151 shows the board (132) only while isBoardAds is set.
        sdk.isBoardAds = true;
        sdk.SDKCallU3D("151");
        Assert.Equal(1, Count("U3dCallIOS(132,strNull,strNull)"));
    }

    [Fact]
    public void ProgressReportsAndTheChannelNameReachTheSdk()
    {
        Engine.Run(0.3f);
        Assert.Equal(U3dPlugin.ChannelName, sdk.companyName);
        U3dPlugin.Calls.Clear();

        // A null argument is sent as an empty field.
        UnityCallSDK.U3dCallSDKGameProgress("level", null, "2");
        UnityCallSDK.U3dCallSDKGameProgressZYSDK("key", "value");
        UnityCallSDK.U3dCallFireBase("event", "parameter", 1, "b");
        bool closed = false;
        sdk.U3dCallSDKAction(() => closed = true, "130");
        UnityCallSDK.U3dCallSDK("104");
        UnityCallSDK.U3dCallSDK("105", 1, 2);
        // The three-argument overload sends no arguments, unlike the two-argument one.
        UnityCallSDK.U3dCallSDK("107", 1, 2, 3);

        Assert.Equal(new[]
        {
            "getGameProgress(level,,2,,)", "getGameProgressZYSDK(key,value)", "getGameProgress(event,parameter,1,b,strNull)",
            "U3dCallIOS(130,130,strNull)", "U3dCallIOS(104,strNull,strNull)", "U3dCallIOS(105,1,2)", "U3dCallIOS(107,strNull,strNull)"
        }, U3dPlugin.Calls);
        // The 130 action does not run its callback when sent.
        Assert.False(closed);
    }

    [Fact]
    public void CountdownsTickOnceASecondAndTheEightSecondOneStops()
    {
        // The countdowns run on real threads started at wake, so they are stopped first and timed
        // with Thread.Sleep.
        sdk.StopThread();
        sdk.num = 1;
        sdk.eightNumber = 3;
        sdk.StartTime();
        sdk.StartTimeEight();
        Thread.Sleep(1500);
        Assert.Equal(0, sdk.num);
        Assert.Equal(2, sdk.eightNumber);

        sdk.StopThread();
        Thread.Sleep(1200);
        // After StopThread the eight-second count no longer moves.
        Assert.Equal(2, sdk.eightNumber);
    }
}
