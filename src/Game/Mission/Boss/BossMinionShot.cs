/*
 * A homing projectile: while active, each physics step re-targets its NavMeshAgent at the player's
 * current position and checks whether it has come within m_DetectionRadius. It detonates either on
 * that proximity or once its running timer passes m_MaxLifeTime. Either way it clears active,
 * shows the explosion object, hides the model, schedules its own destruction and damages the
 * player if within m_ExplosionRadius. Only the lifetime path plays the explosion sound.
 */
using Game.Character;
using Game.Character.CharacterController;
using Game.GlobalComponent;
using UnityEngine;
using UnityEngine.AI;

namespace Game.Mission.Boss
{
    public class BossMinionShot : ShotWeapon
    {
        [SerializeField]
        private NavMeshAgent m_NavMeshAgent; 
        private float timer;
        public DamageType dmgType;
        public float m_Damage = 300f;
        public float m_MaxLifeTime = 15f;
        private bool active;
        public float m_ExplosionRadius = 5f;
        public float m_DetectionRadius = 1f;
        public GameObject m_Explotion;
        public GameObject m_Model;

        private Vector3 startPosition;
        private Vector3 endPosition;
        private Vector3 currentPosition;
        void Start() { timer = 0; }

        private void OnDrawGizmosSelected() {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(transform.position, m_ExplosionRadius);
        }

        public override void Init(float damageMul = 1, BossManager manager = null)
        {
            // Scales the stored damage in place, so with the default 300 and damageMul 1.5 the
            // shot deals 450, and a second Init call would compound it.
            m_Damage *= damageMul;

            Cast();
        }

        protected void FixedUpdate()
        {
            if (active)
            {
                // Re-issued every step so the shot follows a moving player rather than its
                // position at launch.
                SetDestination(PlayerInteractionsManager.Instance.GetPlayerPosition());
                CheckReached();
            }

            timer += Time.fixedDeltaTime;

            // The active check makes the lifetime detonation fire once; after any detonation the
            // timer keeps counting but nothing else runs.
            if (active && timer > m_MaxLifeTime)
                ExplodeOnDie();
        }
        internal void SetDestination(Vector3 position)
        {
            m_NavMeshAgent.SetDestination(position);
        }

        private void CheckReached()
        {
            // With the defaults (1 and 5), a shot that triggers here is always inside the
            // explosion radius when CheckCollision runs.
            if (Vector3.Distance(PlayerInteractionsManager.Instance.GetPlayerPosition(), transform.position) < m_DetectionRadius && active) {
                this.active = false;
                Deativate();
                CheckCollision();
            }
        }

        public void ExplodeOnDie()
        {
            active = false;
            Deativate();
            CheckCollision();
            PointSoundManager.Instance.PlaySoundAtPoint(transform.position, TypeOfSound.Explosion);
        }


        private void CheckCollision()
        {
            if (Vector3.Distance(PlayerInteractionsManager.Instance.GetPlayerPosition(), transform.position) < m_ExplosionRadius) { 
                PlayerManager.Instance.PlayerAsTarget.OnHit(dmgType, null, m_Damage, PlayerInteractionsManager.Instance.GetPlayerPosition(), Vector3.zero, 0f );
            }
        }
        void Deativate()
        {
            this.active = false;
            if (m_Explotion)
                m_Explotion.SetActive(true);
            m_Model.SetActive(false);
            // The one-second delay keeps the explosion effect visible and lets CheckCollision run
            // on a still-live object.
            Destroy(this.gameObject, 1f);
        }

        protected void Cast()
        {
            this.transform.LookAt(endPosition, Vector3.up);

            active = true;
        }
    }
}
