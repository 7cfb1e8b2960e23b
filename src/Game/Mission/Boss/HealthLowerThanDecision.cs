/*
 * True only while the HP status is strictly below value (0.1 to 1, default 0.5); a status equal to
 * value fails the check.
 */
using UnityEngine;

namespace Game.Mission.Boss
{
    [CreateAssetMenu(fileName = "HealthLowerThanDecision", menuName = "Mission/Boss/Decision/HealthLowerThanDecision", order = 1)]
    public class HealthLowerThanDecision : Decision
    {
        [Range(0.1f, 1f)]
        public float value = 0.5f;

        public override bool Decide(StateController controller)
        {
            return Lower(controller);
        }


        private bool Lower(StateController controller)
        {
            return controller.m_HitEntity.GetHpStatus() < value;
        }
    }
}
