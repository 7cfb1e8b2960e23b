/*
 * Shows a vehicle's icon with max-speed and acceleration sliders, plus the same collapsible
 * full-info animation as the default panel. ShowInfo sets the slider ranges and stores target
 * values. Update eases each slider toward its target and steps the expand progress, which
 * SetAnimationProgress turns into alpha, slide and arrow rotation. ShowFullInfoToggle flips the
 * expand flag that Update reads.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Items;

namespace Game.Shop
{
    public class ShopInfoPanelVehicle : ShopInfoPanel
    {

        [SerializeField]
        private Slider m_MaxSpeedSlider;

        [SerializeField]
        private Slider m_AccelerationSlider;

        [SerializeField] private Vector3 m_ArrowRotationNormal = Vector3.zero;
        [SerializeField] private Vector3 m_ArrowRotationExpanded = new Vector3(0, 0, 180);

        private bool m_ExpandFullInfo = false;
        [SerializeField] private float m_SliderFillSpeed = 2;
        [SerializeField] private float m_AnimationSpeed = 1f;

        [SerializeField] private Image m_Icon;

        [SerializeField] private CanvasGroup m_FullInfoPanel;
        [SerializeField] private Transform m_Arrow;
        [SerializeField] private AnimationCurve m_AlphaCurve;

        private float m_AnimaitonProgress = 0;

        /// <summary>
        /// These are the targets the sliders ease toward; only ShowInfo sets them, and only for
        /// vehicle items.
        /// </summary>
        private float speed;
        private float acceleration;

        private void OnEnable()
        {
            m_AnimaitonProgress = 0;
            m_FullInfoPanel.alpha = 0;
        }

        private void Update()
        {
            // Each frame closes a fraction m_SliderFillSpeed × dt of the remaining gap, e.g. 2 ×
            // 0.016 = 3.2%, so the fill slows as it nears the target and never quite reaches it
            // exactly.
            m_MaxSpeedSlider.value = Mathf.Lerp(m_MaxSpeedSlider.value, speed, m_SliderFillSpeed * Time.unscaledDeltaTime);
            m_AccelerationSlider.value = Mathf.Lerp(m_AccelerationSlider.value, acceleration, m_SliderFillSpeed * Time.unscaledDeltaTime);

            // Progress is checked before the step, so it can overshoot 1 or 0 by one frame's step
            // before the curve evaluates it.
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
            // A value of 0 shifts the section 50 units right, and a value of 1 leaves it at the
            // origin.
            l_Position.x = 50 * (1 - value);
            m_FullInfoPanel.transform.localPosition = l_Position;
            m_Arrow.rotation = Quaternion.Lerp(Quaternion.Euler(m_ArrowRotationNormal), Quaternion.Euler(m_ArrowRotationExpanded), value);
        }

        public override void ShowInfo(GameItem incItem)
        {
            m_ExpandFullInfo = false;
            base.ShowInfo(incItem);
            GameItemVehicle vehicle = incItem as GameItemVehicle;

            // For a non-vehicle item the base panel is already updated and the section collapsed,
            // but the sliders keep the previous targets and the icon is left unchanged.
            if (vehicle == null)
            {
                Debug.LogWarning("Пытался показать инфо оружия для неизвестного типа предмета.");
                return;
            }

            // The ranges come from class-wide maxima, so the sliders of different vehicles share
            // one scale.
            m_MaxSpeedSlider.minValue = 0;
            m_MaxSpeedSlider.maxValue = GameItemVehicle.maxSpeed;
            speed = vehicle.Speed;
           

            m_AccelerationSlider.minValue = 0;
            m_AccelerationSlider.maxValue = GameItemVehicle.maxAcceleration;
            acceleration = vehicle.Accelation;


            m_Icon.sprite = incItem.ShopVariables.ItemIcon;
        }

        public void ShowFullInfoToggle()
        {
            m_ExpandFullInfo = !m_ExpandFullInfo;
        }
    }
}
