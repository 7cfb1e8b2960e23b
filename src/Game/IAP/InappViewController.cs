/*
 * Builds the gem shop list and turns each buy button into an ad-watching flow. OnEnable rebuilds
 * one view per gem pack from the manager's list, filling in bonus text, icon and price. Each
 * button plays a click sound and shows an ad through UnityCallSDK under a per-pack code. When the
 * ad callback runs, Gems1 buys at once, while Gems2 to Gems4 add one to a counter kept in
 * PlayerPrefs and buy only when it reaches 2, 3 or 4. Update separately re-checks the helpful-ads
 * readiness on a throttled timer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Game.GlobalComponent.HelpfulAds;


namespace Game.IAP
{

    public class InappViewController : MonoBehaviour
    {
        public Text _Glod2;
        public Text _Glod3;
        public Text _Glod4;
        /// <summary>
        /// Working copies of the ad counters. Each callback reloads them from PlayerPrefs first, so
        /// they never lead the stored values.
        /// </summary>
        int Glod2;
        int Glod3;
        int Glod4;

        private enum AnimationState
        {
            NONE,
            SHOWREWARD,
            SHOWINAPPS
        }
        [SerializeField]
        private IAPMiamiManager m_InappsManager;

        [SerializeField]
        private AudioSource m_AudioClick;

        [SerializeField]
        private InAppView m_ViewObject;
        [SerializeField]
        private InAppView m_RewardViewObject;

        /// <summary>
        /// Unscaled time after which Update may poll again. It is reset to zero on enable, so the
        /// first frame polls at once.
        /// </summary>
        private float m_LastCheckTime;
        private bool m_RewardReady;

        private List<InAppView> m_Records;

        [SerializeField]
        private Transform m_RecordsHolder;

        [Header("Reward prefs")]
        [SerializeField]
        [Range(1, 5)]
        private float m_DelayRewardCheck = 1;
        private void OnEnable()
        {
            // Rebuilding on every enable picks up current prices and pack data.
            CreateView();
            m_LastCheckTime = 0f;
        }

        private void Update()
        {
            // Unscaled time keeps the poll running while Time.timeScale is zero. With the default
            // delay of 1, readiness is checked about once a second.
            if (m_LastCheckTime < Time.unscaledTime)
            {
                m_LastCheckTime = Time.unscaledTime + m_DelayRewardCheck;
                m_RewardReady = RewardAvailable();
            }
        }

        private void CreateView()
        {
            m_Records = new List<InAppView>();
            // Clears views left from an earlier enable so packs are not listed twice.
            m_RecordsHolder.DestroyChildrens();

            int length = m_InappsManager.m_GemPacks.Count;

            for (int i = 0; i < length; i++)
            {
                 Debug.Log("count>>>>>>>>>>>>" + length);
                // The variable is declared inside the loop, so each button's listener captures its
                // own pack rather than the last one.
                GemPack inapp = m_InappsManager.m_GemPacks[i];
                InAppView view = Instantiate(m_ViewObject, m_RecordsHolder);

                // For example, a GemValue of 5 yields "X5!".
                string gemBonus = "X" + inapp.GemValue + "!";
                gemBonus = gemBonus.ToUpper();

                view.SetCount(gemBonus);
                view.SetIcon(inapp.Icon);

                string price = IAPController.Items[inapp.Item].FormattedPrice;

                // If the store has no formatted price, the label is hidden rather than left blank.
                if (string.IsNullOrEmpty(price))
                    view.SetActivePriceLabel(false);
                else
                {
                    view.SetPrice(price.ToUpper());
                    view.SetActivePriceLabel(true);
                }

                view.SetActiveBonusLabel(false);
                view.OnBuyClick.AddListener(delegate
                {
                    m_AudioClick.Play();
                    switch (inapp.Item)
                    {

                        case IAPController.Item.NoAds:
                            break;
                        case IAPController.Item.Money100:
                            break;
                        case IAPController.Item.Money200:
                            break;
                        case IAPController.Item.Gems1:
                            // Buy runs only from the ad callback, never directly from the click.
                            UnityCallSDK.Instance.UniversalAds("51", () =>
                                    {
                                        IAPController.Buy(inapp.Item);
                                    });
                            break;
                        case IAPController.Item.Gems2:
                            UnityCallSDK.Instance.UniversalAds("52", () =>
                            {
                                 {
                                    // GetInt returns 0 for a missing key, so the first watch
                                    // counts as 1.
                                    Glod2 = PlayerPrefs.GetInt("Glod2");
                                    Glod2++;

                                    _Glod2.text = Glod2.ToString();
                                    if (Glod2 >= 2)
                                    {
                                        IAPController.Buy(inapp.Item);
                                        Glod2 = 0;
                                        _Glod2.text = Glod2.ToString();
                                    }

                                    PlayerPrefs.SetInt("Glod2", Glod2);
                                }
                            });
                            break;
                        case IAPController.Item.Gems3:
                            UnityCallSDK.Instance.UniversalAds("53", () =>
                            {
                                 {
                                    // Worked case: a stored 2 becomes 3 and is shown, which meets
                                    // the threshold. Buy runs, the counter drops to 0, and 0 is
                                    // saved.
                                    Glod3 = PlayerPrefs.GetInt("Glod3");
                                    Glod3++;

                                    _Glod3.text = Glod3.ToString();
                                    if (Glod3 >= 3)
                                    {
                                        IAPController.Buy(inapp.Item);
                                        Glod3 = 0;
                                        _Glod3.text = Glod3.ToString();
                                    }

                                    PlayerPrefs.SetInt("Glod3", Glod3);
                                }
                            });
                            break;
                        case IAPController.Item.Gems4:
                            UnityCallSDK.Instance.UniversalAds("54", () =>
                            {
                                {
                                    Glod4 = PlayerPrefs.GetInt("Glod4");
                                    Glod4++;

                                    _Glod4.text = Glod4.ToString();
                                    if (Glod4 >= 4)
                                    {
                                        IAPController.Buy(inapp.Item);
                                        Glod4 = 0;
                                        _Glod4.text = Glod4.ToString();
                                    }

                                    PlayerPrefs.SetInt("Glod4", Glod4);
                                }
                            });
                            break;
                    }
                    Debug.Log("Item>>>>>>>>" + inapp.Item);
                });

                // Staggers the entrance. The first view waits 0.3s and the third (i = 2) waits
                // 0.7s.
                view.SetActivationDelay(0.3f + i * 0.2f);

                m_Records.Add(view);
            }
        }

        private void ShowReward()
        {
            HelpfullAdsManager.Instance.OfferAssistance(HelpfullAdsType.FreeGems, Refresh);
            m_AudioClick.Play();
        }

        /// <summary>
        /// Callback handed to OfferAssistance. Its argument is ignored, and readiness is simply
        /// re-read.
        /// </summary>
        private void Refresh(bool any)
        {
            m_RewardReady = RewardAvailable();
        }

        public bool RewardAvailable()
        {
            // Readiness comes solely from the shared HelpfullAdsManager instance.
            return HelpfullAdsManager.Instance.IsReady;
        }
    }


}
