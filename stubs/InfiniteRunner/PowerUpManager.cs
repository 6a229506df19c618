// Stand-in for the infinite runner kit: power-up state (nothing in the game activates one).
using UnityEngine;

namespace InfiniteRunner.Game
{
    // None stays last: the others index arrays such as powerUpParticleSystem.
    public enum PowerUpTypes
    {
        DoubleCoin,
        Invincibility,
        SpeedIncrease,
        None
    }

    public class PowerUpManager : MonoBehaviour
    {
        public static PowerUpManager instance;

        PowerUpTypes activePowerUp = PowerUpTypes.None;

        void Awake()
        {
            instance = this;
        }

        public bool IsPowerUpActive(PowerUpTypes powerUpType)
        {
            return activePowerUp == powerUpType;
        }

        public PowerUpTypes GetActivePowerUp()
        {
            return activePowerUp;
        }

        public void ResetValues()
        {
            activePowerUp = PowerUpTypes.None;
        }
    }
}
