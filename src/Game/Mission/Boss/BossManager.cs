/*
 * Holds the boss's StateController, which its decisions read and set.
 */
using UnityEngine;

namespace Game.Mission.Boss
{
    public class BossManager : MonoBehaviour
    {
        public StateController m_StateController;
    }
}
