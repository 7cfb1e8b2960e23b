using System;
using Game.Character;
using UnityEngine;

namespace Game.GlobalComponent.HelpfulAds
{
    public enum HelpfullAdsType
    {
        FreeGems
    }

    /// <summary>
    /// Help paid for with a rewarded advert from the SDK.
    /// </summary>
    public class HelpfullAdsManager : MonoBehaviour
    {
        // The rewarded advert no gem pack uses.
        private const string FreeGemsAdsId = "55";

        public static HelpfullAdsManager Instance;

        [SerializeField] private int m_FreeGems = 10;

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// True while the SDK reports the advert available (state "1").
        /// </summary>
        public bool IsReady
        {
            get { return UnityCallSDK.U3dCallSDKReturnString(FreeGemsAdsId)[0] == "1"; }
        }

        /// <summary>
        /// Shows the advert and grants the help once it is watched; false at once when none is ready.
        /// </summary>
        public void OfferAssistance(HelpfullAdsType type, Action<bool> callback)
        {
            if (!IsReady)
            {
                callback(false);
                return;
            }
            UnityCallSDK.Instance.UniversalAds(FreeGemsAdsId, () =>
            {
                PlayerInfoManager.Gems += m_FreeGems;
                callback(true);
            });
        }
    }
}
