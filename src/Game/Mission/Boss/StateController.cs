using Game.Character.CharacterController;
using UnityEngine;

namespace Game.Mission.Boss
{
    /// <summary>
    /// What the boss's decisions read and set.
    /// </summary>
    public class StateController : MonoBehaviour
    {
        public HitEntity m_HitEntity;
        public Transform chaseTarget;
        public Transform eyes;
    }
}
