using UnityEngine;

namespace Game.Mission.Boss
{
    public class BossAnimationController : MonoBehaviour
    {
        public bool m_Die;

        // Set while an action animation plays; no other action may start meanwhile.
        public bool m_PlayingAction;

        public float m_Speed;

        public bool CanPlayAction()
        {
            return !m_Die && !m_PlayingAction;
        }
    }
}
