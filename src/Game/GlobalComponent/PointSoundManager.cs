using UnityEngine;

namespace Game.GlobalComponent
{
    public enum TypeOfSound
    {
        Explosion
    }

    /// <summary>
    /// Plays one-off sounds at a point in the world.
    /// </summary>
    public class PointSoundManager : MonoBehaviour
    {
        public static PointSoundManager Instance;

        [SerializeField] private AudioSource m_Source;

        // One clip per TypeOfSound, in the enum's order.
        [SerializeField] private AudioClip[] m_Clips;

        private void Awake()
        {
            Instance = this;
        }

        public void PlaySoundAtPoint(Vector3 point, TypeOfSound type)
        {
            m_Source.transform.position = point;
            m_Source.clip = m_Clips[(int)type];
            m_Source.Play();
        }
    }
}
