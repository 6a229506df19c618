/*
 * Drives the car without the player by chasing a waypoint. Each Update, while aiDriving is set and
 * a target exists, it computes a steering value toward m_target, a fixed throttle and zero brake.
 * It writes these into the RCC controller on the same GameObject. Trigger contacts move the target
 * along the current AICarRoad's waypoints or switch to a new road's first waypoint.
 */
using UnityEngine;


public class CarPlayerAIController : MonoBehaviour
{
    public Transform m_target;
    private RCC_CarControllerV3 m_VehicleControllerV3;
    private Rigidbody m_rigidbody;
    private AICarRoad m_CurrentAICarRoad;

    //input Value
    private float m_steerInput = 0;
    private float m_throlleInput = 0;
    private float m_brakeInput = 0;
    private float m_handBrakeInput = 0;

    private float m_SteerSensitivity = 0.05f;//转向灵敏度

    //AI Driving
    private bool aiDriving = true;
    public bool Drving { get => aiDriving; set => aiDriving = value; }
    /// <summary>
    /// Velocity magnitude in m/s times 2.2369363 gives miles per hour.
    /// </summary>
    private float CurrentSpeed { get => m_rigidbody.velocity.magnitude * 2.2369363f; }

    private void Awake()
    {
        m_VehicleControllerV3 = GetComponent<RCC_CarControllerV3>();
        m_rigidbody = GetComponent<Rigidbody>();
    }

    private void Update()
    {
        if (aiDriving && m_target != null)
        {
            float steerInput = CalAngleSteer();//返回AI方向盘转向
            float throlleInput = CalThrolleValue();
            float brakeInput = CalBrakeValue();
            VehicleMove(steerInput, throlleInput, brakeInput, 0);
        }
    }

    /// <summary>
    /// 控制车辆移动函数
    /// </summary>
    /// <param name="steerInput"></param>方向盘转向
    /// <param name="throlleInput"></param>油门数值
    /// <param name="brakeInput"></param>刹车数值
    /// <param name="handBrakeInput"></param>手刹数值
    private void VehicleMove(float steerInput, float throlleInput, float brakeInput, float handBrakeInput)
    {
        // A step of 1 per frame lets throttle, brake and handbrake reach any target in [0, 1] in
        // one frame, while steering from -1 to 1 takes two frames.
        m_steerInput = Mathf.MoveTowards(m_steerInput, steerInput, 1);
        m_throlleInput = Mathf.MoveTowards(m_throlleInput, throlleInput, 1);
        m_brakeInput = Mathf.MoveTowards(m_brakeInput, brakeInput, 1);
        m_handBrakeInput = Mathf.MoveTowards(m_handBrakeInput, handBrakeInput, 1);

        m_VehicleControllerV3.steerInput = m_steerInput;
        m_VehicleControllerV3.gasInput = m_throlleInput;
        m_VehicleControllerV3.brakeInput = m_brakeInput;
        m_VehicleControllerV3.handbrakeInput = m_handBrakeInput;
    }

    /// <summary>
    /// 计算AI方向盘转向
    /// </summary>
    /// <returns></returns>
    private float CalAngleSteer()
    {
        float steer = 0;
        if (aiDriving)
        {
            Vector3 targetPosition = m_target.position;
            Vector3 relativePosition = transform.InverseTransformPoint(targetPosition);
            // Atan2 of the target's local x and z gives its bearing from straight ahead.
            // Sensitivity 0.05 turns 10 degrees into 0.5, and any bearing beyond 20 degrees clamps
            // to full lock. CurrentSpeed is a magnitude and Mathf.Sign returns 1 for zero, so the
            // sign factor is 1.
            float angleToTarget = Mathf.Atan2(relativePosition.x, relativePosition.z) * Mathf.Rad2Deg;
            steer = Mathf.Clamp(angleToTarget * m_SteerSensitivity, -1, 1) * Mathf.Sign(CurrentSpeed);
        }
        return steer;
    }

    private float CalThrolleValue()
    {
        float throlle = 0;
        if (aiDriving)
        {
            throlle = 0.3f;
        }
        return throlle;
    }
    private float CalBrakeValue()
    {
        float brake = 0;
        if (aiDriving)
        {
            brake = 0;
        }
        return brake;
    }

    public void SetTarget(AICarRoad target)
    {
        m_CurrentAICarRoad = target;
        // Expects the road to have at least one waypoint; the car heads for the first.
        m_target = m_CurrentAICarRoad.aicarWaypoints[0].transform;
    }

    public void SetTarget(AICarRoad target, Transform t)
    {
        m_CurrentAICarRoad = target;
        m_target = t;
    }

    public void SetTarget(AICarWayPoint waypoint)
    {
        // A waypoint is accepted only if it belongs to the current road.
        if (m_CurrentAICarRoad != null && System.Array.Exists(m_CurrentAICarRoad.aicarWaypoints, x => x == waypoint))
        {
            m_target = waypoint.transform;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        AICarWayPoint waypoint = other.gameObject.GetComponent<AICarWayPoint>();
        // Touching a waypoint of the current road advances to its next point. A road trigger is
        // checked afterward and switches to that road's first waypoint, so a collider carrying
        // both ends on the road.
        if (waypoint && m_CurrentAICarRoad != null && System.Array.Exists(m_CurrentAICarRoad.aicarWaypoints, x => x == waypoint))
        {
            SetTarget(waypoint.getCurrentRoadNextPoint());
        }

        AICarRoad road = other.gameObject.GetComponent<AICarRoad>();
        if (road)
        {
            SetTarget(road);
        }

    }
}
