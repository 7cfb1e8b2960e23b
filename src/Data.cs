using System;

/// <summary>
/// The SDK's answer to a state query, read from JSON by UnityCallSDK.ThreadGetState.
/// </summary>
[Serializable]
public class Data
{
    public string id;
    public string state;
    public string timeInterval;
    public string act;
}
