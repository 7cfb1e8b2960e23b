/*
 * Shows a shop item's icon and animates a collapsible full-info section. ShowFullInfoToggle flips
 * a flag, and Update steps a progress value toward shown or hidden on each frame.
 * SetAnimationProgress turns the curve-shaped value into the section's alpha, horizontal slide and
 * arrow rotation. ShowInfo passes the item to the base panel and collapses the section.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Items;

namespace Game.Shop
{
    public class ShopInfoPanelDefault : ShopInfoPanel
    {
        [SerializeField] private Vector3 m_ArrowRotationNormal = Vector3.zero;
        [SerializeField] private Vector3 m_ArrowRotationExpanded = new Vector3(0, 0, 180);

        private bool m_ExpandFullInfo = false;
        [SerializeField] private float m_SliderFillSpeed = 2;
        [SerializeField] private float m_AnimationSpeed = 1f;

        [SerializeField] private Image m_Icon;

        [SerializeField] private CanvasGroup m_FullInfoPanel;
        [SerializeField] private Transform m_Arrow;
        [SerializeField] private AnimationCurve m_AlphaCurve;

        /// <summary>
        /// Raw progress moves by m_AnimationSpeed per real second. The bound is checked before the
        /// step, so the value can end slightly past 1 or below 0, e.g. 0.98 + 0.05 = 1.03.
        /// </summary>
        private float m_AnimaitonProgress = 0;

        private void OnEnable()
        {
            // The section starts hidden on each enable, with no fade-out; its position and arrow
            // catch up on the next Update.
            m_AnimaitonProgress = 0;
            m_FullInfoPanel.alpha = 0;
        }


        private void Update()
        {
           
            // Unscaled time keeps the animation running while Time.timeScale is 0.
            switch (m_ExpandFullInfo)
            {
                case true:
                    if (m_ExpandFullInfo && m_AnimaitonProgress <= 1)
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
            m_FullInfoPanel.alpha = value;            
            Vector3 l_Position = Vector3.zero;
            // A value of 0 puts the section 50 units to the right, and a value of 1 puts it at its
            // resting place.
            l_Position.x = 50 * (1 - value);
            m_FullInfoPanel.transform.localPosition = l_Position;
            m_Arrow.rotation = Quaternion.Lerp(Quaternion.Euler(m_ArrowRotationNormal), Quaternion.Euler(m_ArrowRotationExpanded), value);
        }

        public override void ShowInfo(GameItem incItem)
        {
            // Each newly shown item starts collapsed, so an open section fades out.
            m_ExpandFullInfo = false;
            base.ShowInfo(incItem);
            m_Icon.sprite = incItem.ShopVariables.ItemIcon;
        }

        public void ShowFullInfoToggle()
        {
            m_ExpandFullInfo = !m_ExpandFullInfo;
        }
    }
}
