// The start: plays Unity's part for the startup scene and prints what happens (the game's log, every
// call the SDK stand-in receives, each scene load) over three simulated minutes.
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // The startup scene holds the SDK bridge and the startup screen with its health notice and
        // loading objects, set before the screen wakes.
        new GameObject("UnityCallSDK").AddComponent<UnityCallSDK>();
        var startup = new GameObject("InitManager");
        startup.SetActive(false);
        var initManager = startup.AddComponent<InitManager>();
        initManager.jiankang = new GameObject("jiankang");
        initManager._loading = new GameObject("loading");
        startup.SetActive(true);

        Engine.Run(180);
        Debug.Log("[Start] 180 s simulated; companyName = " + UnityCallSDK.Instance.companyName);
    }
}
