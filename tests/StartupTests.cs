using System.Linq;
using com.obritra.sdk;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartupTests : SceneTest
{
    private UnityCallSDK sdk;
    private InitManager init;

    private void StartupScene()
    {
        sdk = new GameObject("UnityCallSDK").AddComponent<UnityCallSDK>();
        init = Make<InitManager>();
        init.jiankang = new GameObject("jiankang");
        init._loading = new GameObject("loading");
        // Activated last so the startup code finds jiankang and _loading already assigned.
        init.gameObject.SetActive(true);
    }

    [Fact]
    public void ReplyWithinHalfASecondJumpsToSceneOneWithTheBannerCycle()
    {
        StartupScene();
        // 0.3 seconds stays inside the half-second window that the reply must beat.
        Engine.Run(0.3f);

        // The order matters: the page number is asked for before the times.
        Assert.Equal(new[] { "getGameProgress(HealthPageNumber,,,,)", "getGameProgress(HealthPageTimes,,,,)" },
            U3dPlugin.Calls.Where(c => c.Contains("HealthPage")));
        Assert.Contains("U3dCallIOS(800,strNull,strNull)", U3dPlugin.Calls);
        Assert.Contains("U3dCallIOS(103,strNull,strNull)", U3dPlugin.Calls);
        Assert.Contains("getGameProgress(KaiPingTimes,,,,)", U3dPlugin.Calls);
        Assert.True(sdk.isInitSucced);
        Assert.Equal(new[] { "1" }, SceneManager.loaded);
        Assert.Equal(-1, sdk.index);
        // Unity's == reports a destroyed object as null while the C# reference stays usable, so
        // this passes only if both the screen and jiankang were destroyed.
        Assert.True(init == null && init.jiankang == null);
        Assert.True(sdk != null);

        // The startup screen went with its scene, so it never sends its own init.
        Engine.Run(5);
        Assert.Single(U3dPlugin.Calls, "U3dCallIOS(800,strNull,strNull)");
        Assert.Contains("getAndRe(104,,)", U3dPlugin.Calls);
    }

    [Fact]
    public void LaterReplyLetsTheStartupScreenLoadTheMainSceneAfterThreeSeconds()
    {
        // A one-second reply misses the half-second window.
        U3dPlugin.Delay = 1;
        StartupScene();
        Engine.Run(1.1f);

        Assert.Empty(SceneManager.loaded);
        Assert.True(init.jiankang.activeSelf);
        Assert.True(sdk.isBoardAds);
        Assert.False(sdk.startTime);
        Assert.Contains("U3dCallIOS(101,strNull,strNull)", U3dPlugin.Calls);

        Engine.Run(3);
        Assert.Equal(new[] { "MainScene" }, SceneManager.loaded);
        Assert.False(init.jiankang.activeSelf);
        Assert.False(init._loading.activeSelf);
        Assert.True(init == null);
        Assert.Equal(0, sdk.index);
    }

    [Fact]
    public void XKeyFeedsTheFailedInitReply()
    {
        // The real reply never arrives within this test, so only the X key can supply one.
        U3dPlugin.Delay = 100;
        StartupScene();
        Engine.PressKey(KeyCode.X);
        Engine.Frame(0.1f);
        Engine.Frame(0.1f);

        Assert.False(sdk.isInitSucced);
        Assert.Contains("U3dCallIOS(103,strNull,strNull)", U3dPlugin.Calls);
        Assert.Equal(new[] { "1" }, SceneManager.loaded);
        Assert.Equal(-1, sdk.index);
    }
}
