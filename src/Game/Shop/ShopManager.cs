/*
 * Through Instance, set by the latest Awake, other scripts show or hide the shop's VIP panel and
 * level panel separately.
 */
using UnityEngine;

namespace Game.Shop
{
    public class ShopManager : MonoBehaviour
    {
        public static ShopManager Instance;

        [SerializeField] private GameObject m_VipPanel;
        [SerializeField] private GameObject m_LevelPanel;

        private void Awake()
        {
            Instance = this;
        }

        public void ActivateVipPanel(bool value)
        {
            m_VipPanel.SetActive(value);
        }

        public void ActivateLevelPanel(bool value)
        {
            m_LevelPanel.SetActive(value);
        }
    }
}
