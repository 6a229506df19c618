// Stand-in for Edy's Vehicle Physics controller: plain kinematics from throttle, brake and steer, speed capped by maxSpeedForward, moving the transform and the Rigidbody's velocity.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        // Inputs written by the game's scripts each frame: throttle and brakes 0..1, steer -1..1.
        public float throttleInput;
        public float brakeInput;
        public float steerInput;
        public float handbrakeInput;

        // m/s; the speed never goes above it.
        public float maxSpeedForward = 27.8f;
        // m/s gained per second at full throttle.
        public float acceleration = 5f;
        // m/s lost per second at full brake or handbrake.
        public float brakeDeceleration = 10f;
        // Wheel angle at full steer, in degrees, and metres between the axles.
        public float maxSteerAngle = 35f;
        public float wheelBase = 2.6f;

        // Forward speed in m/s.
        public float speed;

        Rigidbody rigid;

        void Awake()
        {
            rigid = GetComponent<Rigidbody>();
        }

        void Update()
        {
            if (rigid)
            {
                // A frozen (kinematic) body stands still.
                if (rigid.isKinematic)
                {
                    speed = 0;
                    return;
                }
                speed = Vector3.Dot(rigid.velocity, transform.forward);
            }

            float dt = Time.deltaTime;
            speed += Mathf.Clamp01(throttleInput) * acceleration * dt;
            speed = Mathf.MoveTowards(speed, 0, (brakeInput + handbrakeInput) * brakeDeceleration * dt);
            speed = Mathf.Min(speed, maxSpeedForward);

            float turn = speed / wheelBase * Mathf.Tan(steerInput * maxSteerAngle * Mathf.Deg2Rad) * Mathf.Rad2Deg;
            transform.Rotate(0, turn * dt, 0);
            Vector3 velocity = transform.forward * speed;
            transform.position += velocity * dt;
            if (rigid)
            {
                rigid.velocity = velocity;
            }
        }
    }
}
