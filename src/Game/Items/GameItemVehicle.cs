using UnityEngine;

namespace Game.Items
{
    public class GameItemVehicle : GameItem
    {
        // The largest speed and acceleration of the vehicles loaded, so bars share one scale.
        public static float maxSpeed;
        public static float maxAcceleration;

        public float Speed;
        public float Accelation;

        private void Awake()
        {
            maxSpeed = Mathf.Max(maxSpeed, Speed);
            maxAcceleration = Mathf.Max(maxAcceleration, Accelation);
        }
    }
}
