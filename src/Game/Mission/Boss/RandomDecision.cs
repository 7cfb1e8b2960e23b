/*
 * True with roughly probability Chance; a Chance of 0 never passes.
 */
using UnityEngine;

namespace Game.Mission.Boss
{
    [CreateAssetMenu(fileName = "RandomDecision", menuName = "Mission/Boss/Decision/RandomDecision", order = 1)]
    public class RandomDecision : Decision
    {
        [Range(0f,1f)]
        public float Chance = 0.5f;
        public override bool Decide(StateController controller)
        {
            return UnityEngine.Random.Range(0f, 1f) < Chance;
        }
    }
}
