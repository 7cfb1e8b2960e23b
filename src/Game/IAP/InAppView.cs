using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game.IAP
{
    /// <summary>
    /// One shop row. Its buy button raises OnBuyClick.
    /// </summary>
    public class InAppView : MonoBehaviour
    {
        [SerializeField] private Text m_CountLabel;
        [SerializeField] private Image m_Icon;
        [SerializeField] private Text m_PriceLabel;
        [SerializeField] private GameObject m_BonusLabel;

        // Everything the row shows; hidden until the activation delay has passed.
        [SerializeField] private GameObject m_Content;

        public UnityEvent OnBuyClick = new UnityEvent();

        private float m_ActivationTime;

        public void SetCount(string value)
        {
            m_CountLabel.text = value;
        }

        public void SetIcon(Sprite value)
        {
            m_Icon.sprite = value;
        }

        public void SetPrice(string value)
        {
            m_PriceLabel.text = value;
        }

        public void SetActivePriceLabel(bool value)
        {
            m_PriceLabel.gameObject.SetActive(value);
        }

        public void SetActiveBonusLabel(bool value)
        {
            m_BonusLabel.SetActive(value);
        }

        /// <summary>
        /// The row appears that many seconds from now, in unscaled time, since the shop also runs
        /// with the game paused.
        /// </summary>
        public void SetActivationDelay(float seconds)
        {
            m_ActivationTime = Time.unscaledTime + seconds;
            m_Content.SetActive(false);
        }

        private void Update()
        {
            if (!m_Content.activeSelf && Time.unscaledTime >= m_ActivationTime)
            {
                m_Content.SetActive(true);
            }
        }
    }
}
