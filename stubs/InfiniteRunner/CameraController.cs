// Stand-in for the infinite runner kit: camera that follows the player's car and shakes on a hit.
using UnityEngine;

namespace InfiniteRunner.Player
{
    public class CameraController : MonoBehaviour
    {
        public static CameraController instance;

        // Camera place in the car's own space.
        public Vector3 followOffset = new Vector3(0f, 3f, -7f);
        public float shakeDuration = 0.5f;
        public float shakeIntensity = 0.3f;

        bool following = true;
        float shakeEndTime = -1f;

        void Awake()
        {
            instance = this;
        }

        void LateUpdate()
        {
            if (following)
            {
                Follow();
            }
        }

        void Follow()
        {
            Transform player = Player();
            if (player == null)
            {
                return;
            }
            Vector3 position = player.position + player.rotation * followOffset;
            transform.rotation = Quaternion.LookRotation(player.position - position);
            if (Time.time < shakeEndTime)
            {
                position += new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * shakeIntensity;
            }
            transform.position = position;
        }

        static Transform Player()
        {
            if (CarController.instance)
            {
                return CarController.instance.transform;
            }
            if (CarPlayerController.instance)
            {
                return CarPlayerController.instance.transform;
            }
            return null;
        }

        public void Shake()
        {
            shakeEndTime = Time.time + shakeDuration;
        }

        public void StartGame(bool fromRestart)
        {
            following = true;
        }

        // The camera stays where the crash happened until it is reset.
        public void GameOver(CarGameOverType gameOverType)
        {
            following = false;
        }

        public void ResetValues()
        {
            shakeEndTime = -1f;
            following = true;
            Follow();
        }
    }
}
