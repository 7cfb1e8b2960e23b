using UnityEngine;

/// <summary>
/// Full-screen mask shown while an interstitial holds the game.
/// </summary>
public class MaskMgr : MonoBehaviour
{
    public static MaskMgr _Instance;

    [SerializeField]
    private GameObject m_Mask;

    private void Awake()
    {
        _Instance = this;
    }

    public void Show()
    {
        m_Mask.SetActive(true);
    }

    public void Hide()
    {
        m_Mask.SetActive(false);
    }
}
