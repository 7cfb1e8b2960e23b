/*
 * True when the last hit landed less than TimeInterval seconds ago and its damage exceeded
 * InitialDamageRecived. For example, a hit at 10.0 checked at 10.15 passes with the default 0.2.
 */
using UnityEngine;
namespace Game.Mission.Boss
{
    [CreateAssetMenu(fileName = "OnHitDecision", menuName = "Mission/Boss/Decision/Create OnHitDecision", order = 1)]
    public class OnHitDecision : Decision
    {
        public float InitialDamageRecived;
        public float TimeInterval = 0.2f;
        public override bool Decide(StateController controller)
        {
            return TakedDamage(controller);
        }


        private bool TakedDamage(StateController controller)
        {
            return Time.time - controller.m_HitEntity.m_LastHitTime < TimeInterval && controller.m_HitEntity.LastDamegeRecived() > InitialDamageRecived;
        }
    }
}
