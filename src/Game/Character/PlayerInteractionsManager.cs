/*
 * Returns the player's position from PlayerManager.Instance.PlayerAsTarget's transform, so
 * PlayerManager must have awoken and its target be set first.
 */
using Game.Character.CharacterController;
using UnityEngine;

namespace Game.Character
{
    public class PlayerInteractionsManager : MonoBehaviour
    {
        public static PlayerInteractionsManager Instance;

        private void Awake()
        {
            Instance = this;
        }

        public Vector3 GetPlayerPosition()
        {
            return PlayerManager.Instance.PlayerAsTarget.transform.position;
        }
    }
}
