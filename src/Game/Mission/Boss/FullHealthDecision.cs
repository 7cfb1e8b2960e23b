/*
 * Returns true once the boss has lost any health, using Mathf.Approximately so float error near 1
 * doesn't count as damage.
 */
using UnityEngine;

namespace Game.Mission.Boss
{ 
    [CreateAssetMenu(fileName = "FullHealthDecision", menuName = "Mission/Boss/Decision/FullHealthDecision", order = 1)]
    public class FullHealthDecision : Decision
    {
        public override bool Decide(StateController controller)
        {
            return TakedDamage(controller);
        }


        private bool TakedDamage(StateController controller)
        {
            return !Mathf.Approximately(controller.m_HitEntity.GetHpStatus(), 1);
        }
    }
}
