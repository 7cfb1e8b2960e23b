/*
 * Wraps the boss's NavMeshAgent and gates movement on the animation controller. Turning and
 * re-pathing are skipped once m_Die is set or, unless actionControl is false, while CanPlayAction
 * reports false. Every frame the agent's desired speed is fed to the animation controller.
 */
using UnityEngine;
using UnityEngine.AI;

namespace Game.Mission.Boss
{
    public class BossMovment : MonoBehaviour
    {
        [SerializeField]
        private BossAnimationController m_BossAnimationController;

        [SerializeField]
        private NavMeshAgent m_NavMeshAgent;

        [SerializeField]
        private float m_SpeedModifier = 1f;

        internal float remainingDistance { get { return m_NavMeshAgent.remainingDistance; } }
        internal float stoppingDistance { get { return m_NavMeshAgent.stoppingDistance; } }


        internal void Rotate(float xAngle, float yAngle, float zAngle,bool actionControl = true)
        {
            if (m_BossAnimationController.m_Die)
                return;

            if (actionControl)
            {
                if (!m_BossAnimationController.CanPlayAction())
                    return;
            }

            transform.Rotate(xAngle, yAngle, zAngle);
        }

        internal void RotateToTarget(Vector3 target, float speed, bool actionControl = true)
        {
            if (m_BossAnimationController.m_Die)
                return;

            if (actionControl)
            {
                if (!m_BossAnimationController.CanPlayAction())
                    return;
            }

            Vector3 targetDir = target - transform.position;
            // Drops the vertical component so the boss only yaws; a target 3 units above still
            // yields a level direction.
            targetDir -= new Vector3(0, targetDir.y, 0);
            // speed is the largest angle in radians turned per call, so the turn rate depends on
            // how often callers invoke this.
            Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, speed, 0f);
            transform.rotation = Quaternion.LookRotation(newDir, Vector3.up);
        }

        internal bool pathPending { get { return m_NavMeshAgent.pathPending; } }

        internal void SetDestination(Vector3 position)
        {
            if (m_BossAnimationController.CanPlayAction() && !m_BossAnimationController.m_Die)
                m_NavMeshAgent.SetDestination(position);
        }

        internal void SetActiveAgent(bool active)
        {
            m_NavMeshAgent.enabled = active;
        }

        // Update is called once per frame
        void Update()
        {
            // For example, a desired velocity of magnitude 3.5 with the default modifier 1 gives
            // the animator a speed of 3.5.
            m_BossAnimationController.m_Speed = m_NavMeshAgent.desiredVelocity.magnitude * m_SpeedModifier;
        }

        internal void Stoping(bool stopMove)
        {
            // The agent resumes only when all three conditions are false; any single one keeps it
            // stopped.
            if (stopMove || !m_BossAnimationController.CanPlayAction() || m_BossAnimationController.m_Die)
                m_NavMeshAgent.isStopped = true;
            else
                m_NavMeshAgent.isStopped = false;

        }
    }
}
