using UnityEngine;

namespace Game.Character.CharacterController
{
    public enum DamageType
    {
        Explosion
    }

    /// <summary>
    /// Health of the player or the boss.
    /// </summary>
    public class HitEntity : MonoBehaviour
    {
        public float MaxHealth = 100f;
        public float Health = 100f;

        [HideInInspector]
        public float m_LastHitTime;

        private float m_LastDamage;

        /// <summary>
        /// Lowers health, not below 0, and records the damage and the time of the hit.
        /// </summary>
        public void OnHit(DamageType damageType, HitEntity attacker, float damage, Vector3 hitPoint, Vector3 hitVector, float hitForce)
        {
            Health = Mathf.Max(0, Health - damage);
            m_LastDamage = damage;
            m_LastHitTime = Time.time;
        }

        public float GetHpStatus()
        {
            return Health / MaxHealth;
        }

        public float LastDamegeRecived()
        {
            return m_LastDamage;
        }
    }
}
