// Stand-in for Realistic Car Controller's car: plain kinematics from the pedal and steer inputs, moving the transform and the Rigidbody's velocity.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public enum IndicatorsOn
    {
        Off,
        Right,
        Left,
        All
    }

    public enum WheelType
    {
        FWD,
        RWD,
        AWD,
        BIASED
    }

    // Inputs written by the game's scripts each frame: pedals 0..1, steer -1..1.
    public float gasInput;
    public float brakeInput;
    public float steerInput;
    public float handbrakeInput;

    // The game's scripts give the inputs; the stand-in reads no device input either way.
    public bool externalController;

    // Wheel angle at full steer, in degrees.
    public float steerAngle = 40f;
    // km/h reached at full gas, forward and in reverse.
    public float maxspeed = 180f;
    public float maxReverseSpeed = 30f;
    // km/h gained or lost per second toward the speed the pedal asks for.
    public float acceleration = 20f;
    // km/h lost per second at full brake or handbrake.
    public float brakeDeceleration = 60f;
    // Metres between the axles; sets how fast the car turns.
    public float wheelBase = 2.6f;
    public float minEngineRPM = 800f;
    public float maxEngineRPM = 7000f;

    // km/h, never negative; direction 1 is the forward gear, -1 reverse.
    public float speed;
    public int direction = 1;
    public float engineRPM;
    public bool engineRunning = true;

    Rigidbody rigid;

    void Awake()
    {
        rigid = GetComponent<Rigidbody>();
    }

    public void KillEngine()
    {
        engineRunning = false;
    }

    public void StartEngine()
    {
        engineRunning = true;
    }

    void Update()
    {
        if (rigid)
        {
            // A frozen (kinematic) body stands still.
            if (rigid.isKinematic)
            {
                speed = 0;
                engineRPM = engineRunning ? minEngineRPM : 0;
                return;
            }
            speed = rigid.velocity.magnitude * 3.6f;
        }

        float dt = Time.deltaTime;
        // Forward gear: gas drives and brake stops. Reverse gear: brake drives and gas stops.
        float drive = direction == 1 ? gasInput : brakeInput;
        float stop = direction == 1 ? brakeInput : gasInput;
        // A stopped engine starts again when the driver gives gas.
        if (!engineRunning && gasInput > 0)
        {
            engineRunning = true;
        }
        if (!engineRunning)
        {
            drive = 0;
        }
        float top = direction == 1 ? maxspeed : maxReverseSpeed;

        speed = Mathf.MoveTowards(speed, drive * top, acceleration * dt);
        speed = Mathf.Max(0, speed - (stop + handbrakeInput) * brakeDeceleration * dt);
        // Holding the stopping pedal at a standstill changes gear.
        if (speed == 0 && stop > 0 && engineRunning)
        {
            direction = -direction;
        }

        float v = speed / 3.6f * direction;
        float turn = v / wheelBase * Mathf.Tan(steerInput * steerAngle * Mathf.Deg2Rad) * Mathf.Rad2Deg;
        transform.Rotate(0, turn * dt, 0);
        Vector3 velocity = transform.forward * v;
        transform.position += velocity * dt;
        if (rigid)
        {
            rigid.velocity = velocity;
        }

        engineRPM = engineRunning ? Mathf.Lerp(minEngineRPM, maxEngineRPM, speed / maxspeed) : 0;
    }
}
