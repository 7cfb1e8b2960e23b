/*
 * Shows which requirement a shop item is missing: a VIP level badge, a player level number, or
 * both with a separator between them. ShowItemRequirement works out the missing parts and sets the
 * animation state. Update moves progress toward shown or hidden, and SetAnimationProgress applies
 * alpha, raycast blocking and a vertical slide. JumpToVIP and JumpToExp ask ShopManager.Instance
 * to activate its VIP or level panel.
 */
using Game.Items;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Shop
{
    public class ShopInfoRequirementPanel : MonoBehaviour
    {
    
        [SerializeField]
        private GameObject m_Panel;

        [SerializeField]
        private CanvasGroup m_CanvasPanel;

        [SerializeField]
        private GameObject m_SeparatorObject;

        [SerializeField]
        private GameObject m_VIPObject;
        [SerializeField]
        private Image m_VipLevelImage;
        /// <summary>
        /// This array is indexed directly by an item's VIP level, so it needs an entry for every
        /// VIP level an item can require.
        /// </summary>
        [SerializeField]
        private Sprite[] VipLevelImages;

        [SerializeField]
        private GameObject m_LvlObject;
        [SerializeField]
        private Text m_LvlText;

        private bool vipLow;
        private bool levelLow;

        [SerializeField] private float m_AnimationSpeed = 1f;
        [SerializeField] private AnimationCurve m_AlphaCurve;
        private float m_AnimaitonProgress = 0;

        enum AnimationState { HIDE = 0, SHOW = 1 }
        /// <summary>
        /// The state is HIDE, the enum's zero value, until ShowItemRequirement sets it.
        /// </summary>
        private AnimationState m_State;

        private void OnEnable()
        {
            // Only the progress resets and the state is kept, so a panel re-enabled in SHOW fades
            // in again from 0.
            m_AnimaitonProgress = 0;
        }

        private void Update()
        {
            switch (m_State)
            {
                case AnimationState.SHOW:
                    if (m_AnimaitonProgress <= 1)
                        m_AnimaitonProgress += m_AnimationSpeed * Time.unscaledDeltaTime;
                    break;
                default:
                    if (m_AnimaitonProgress >= 0)
                        m_AnimaitonProgress -= m_AnimationSpeed * Time.unscaledDeltaTime;
                    break;
            }

            SetAnimationProgress(m_AlphaCurve.Evaluate(m_AnimaitonProgress));
        }

        private void SetAnimationProgress(float value)
        {
            m_CanvasPanel.alpha = value;
            // Once the curve value drops to 0 or below, clicks pass through the invisible panel.
            m_CanvasPanel.blocksRaycasts = value > 0;
            Vector3 l_Position = Vector3.zero;
            // A value of 0 places the panel 50 units above its resting position, and a value of 1
            // places it on that position.
            l_Position.y = 50 * (1 - value);
            m_Panel.transform.localPosition = l_Position;
        }


        public void JumpToVIP()
        {
            ShopManager.Instance.ActivateVipPanel(true);
        }

        public void JumpToExp()
        {
            ShopManager.Instance.ActivateLevelPanel(true);
        }

        public void ShowItemRequirement(GameItem item, bool isAvailable)
        {
            // Both flags are cleared on each call, so a previous item's result never carries over.
            vipLow = false;
            levelLow = false;
            if (isAvailable)
            {
                    // An available item shows no requirement: the panel object turns off at once
                    // and the state is set to hide.
                    m_Panel.SetActive(false);
                m_State = AnimationState.HIDE;
            }
            else
            {
                m_Panel.SetActive(true);
                if (item.ShopVariables.VipLvl > Character.PlayerInfoManager.VipLevel)
                {
                    vipLow = true;
                    // VipLvl here is greater than the player's VIP level; it selects the badge
                    // sprite.
                    m_VipLevelImage.sprite = VipLevelImages[item.ShopVariables.VipLvl];
                    m_VIPObject.SetActive(true);
                }
                else
                {
                    m_VIPObject.SetActive(false);
                }

                if (item.ShopVariables.playerLvl > Character.PlayerInfoManager.Level)
                {
                    levelLow = true;
                    m_LvlText.text = item.ShopVariables.playerLvl.ToString();
                    m_LvlObject.SetActive(true);
                }
                else
                {
                    m_LvlObject.SetActive(false);
                }

                // An unavailable item that meets both the VIP and level checks lists nothing, so
                // it fades out while its panel object stays active.
                bool show = vipLow || levelLow;

                // The separator is optional, and an unassigned reference is skipped.
                if(m_SeparatorObject)
                {
                    // The separator shows only when both the VIP badge and the level number are
                    // visible.
                    m_SeparatorObject.SetActive(vipLow && levelLow);
                }

                m_State = show ? AnimationState.SHOW : AnimationState.HIDE;
            }
        }
    }
}
