using UnityEngine;

namespace Game.Mission.Boss
{
    /// <summary>
    /// A boss attack, started by Init with the boss's damage multiplier.
    /// </summary>
    public abstract class ShotWeapon : MonoBehaviour
    {
        public abstract void Init(float damageMul = 1, BossManager manager = null);
    }
}
