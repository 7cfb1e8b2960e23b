/*
 * Spawner shot that fires countShot copies of another ShotWeapon from the boss's eyes, half a
 * second apart. It passes on the damage multiplier and manager, and destroys itself after
 * m_MaxLifeTime.
 */
using System.Collections;
using UnityEngine;
namespace Game.Mission.Boss
{
    public class LaserRingShot : ShotWeapon
    {
        [SerializeField]
        private ShotWeapon m_ShotPrefab;

        public int countShot = 5;

        public float m_MaxLifeTime = 15f;
        private bool active;
        void Start()
        {
            Destroy(this.gameObject, m_MaxLifeTime);
        }

        public override void Init(float damageMul = 1, BossManager manager = null)
        {
            Cast(damageMul, manager);
        }
        protected void Cast(float damageMul = 1, BossManager manager = null)
        {
            StartCoroutine(Spawn(damageMul,manager));
        }

        IEnumerator Spawn(float damageMul = 1, BossManager manager = null)
        {
            // A null manager spawns nothing. With the defaults the five shots appear at 0, 0.5, 1,
            // 1.5 and 2 seconds, well within the 15-second lifetime.
            while (manager != null && countShot > 0)
            {
                ShotWeapon shoot = Instantiate(m_ShotPrefab, manager.m_StateController.eyes.position, Quaternion.identity);
                shoot.Init(damageMul, manager);
                // The field itself is decremented, so a second Init would share the remaining
                // count.
                countShot--;
                yield return new WaitForSeconds(0.5f);
            }

            yield return null;
        }
    }
}
