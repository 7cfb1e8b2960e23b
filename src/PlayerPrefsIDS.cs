/// <summary>
/// PlayerPrefs keys.
/// </summary>
public static class PlayerPrefsIDS
{
    // 1 once the first launch's two minutes without interstitials are over.
    public const string CheckFirstInGame = "CheckFirstInGame";
}
