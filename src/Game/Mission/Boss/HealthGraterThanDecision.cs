/*
 * True only while the HP status is strictly above value; at exactly 0.5 with the default it is
 * false, and so is the lower-than check.
 */
using UnityEngine;

namespace Game.Mission.Boss
{
    [CreateAssetMenu(fileName = "HealthGraterThanDecision", menuName = "Mission/Boss/Decision/HealthGraterThanDecision", order = 1)]
    public class HealthGraterThanDecision : Decision
    {
        [Range(0.1f, 1f)]
        public float value = 0.5f;

        public override bool Decide(StateController controller)
        {
            return Grater(controller);
        }


        private bool Grater(StateController controller)
        {
            return controller.m_HitEntity.GetHpStatus() > value;
        }
    }
}
