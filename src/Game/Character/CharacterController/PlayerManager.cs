/*
 * Keeps the player's health entity; Awake publishes the newest instance as Instance.
 */
using UnityEngine;

namespace Game.Character.CharacterController
{
    public class PlayerManager : MonoBehaviour
    {
        public static PlayerManager Instance;

        public HitEntity PlayerAsTarget;

        private void Awake()
        {
            Instance = this;
        }
    }
}
