/*
 * Holds a player transform supplied from outside. When it is set, Decide writes it into the
 * controller's chaseTarget and returns true. Otherwise it returns false and leaves chaseTarget
 * alone.
 */
using UnityEngine;
namespace Game.Mission.Boss
{
    [CreateAssetMenu(fileName = "SelectPlayerTransformDecision", menuName = "Mission/Boss/Decision/Create SelectPlayerTransformDecision", order = 1)]
    public class SelectPlayerTransformDecision : Decision
    {
        /// <summary>
        /// Stored on the decision instance, so every controller evaluating the same instance
        /// receives the same transform.
        /// </summary>
        private Transform m_PlayerTransform;

        public void SetPlayerTransform(Transform value)
        {
            m_PlayerTransform = value;
        }

        public bool PlayerTransfromIsNull()
        {
            // Unity's overloaded comparison also reports a destroyed transform as null, so callers
            // can re-supply it.
            return m_PlayerTransform == null;
        }

        public override bool Decide(StateController controller)
        {
            return GetPlayerTransfrom(controller);
        }

        private bool GetPlayerTransfrom(StateController controller)
        {
            if (m_PlayerTransform != null)
            {
                controller.chaseTarget = m_PlayerTransform;
                return true;
            }

            return false;
        }
    }
}
