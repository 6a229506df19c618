/*
 * Drives an AI traffic car by writing steering, throttle and brake values into an EVP
 * VehicleController every frame. Steering aims at m_target, and trigger contacts move that target
 * along the current AICarRoad's waypoints. Three forward raycasts against AI and player cars lower
 * the speed cap or force a full brake. A collision with such a car sets Pause for four seconds.
 * While Driving is false or Pause is true, the calculated inputs are zero steer, zero throttle and
 * full brake.
 */
using UnityEngine;
using EVP;

public class AICarController : MonoBehaviour
{
    public Transform m_target;
    public Transform m_breakLightTransform;

    AICarRoad m_CurrentAICarRoad;
    Rigidbody m_rigidbody;

    //用来指示自己属于哪个车辆索引值
    public int localIndex;

    VehicleController m_VehicleController;
    RigidbodyPause m_RigidbodyPause;

    public bool m_driving = false;
    public bool m_Pause = false;
    public bool Driving
    {
        get
        {
            return m_driving;
        }
        set
        {
            m_driving = value;
        }
    }

    public bool Pause
    {
        get
        {
            return m_Pause;
        }
        set
        {
            m_Pause = value;
        }
    }

    void Awake()
    {
        m_VehicleController = GetComponent<VehicleController>();
        m_RigidbodyPause = GetComponent<RigidbodyPause>();
        m_rigidbody = GetComponent<Rigidbody>();
    }

    private CarPlayerController carPlayerController;
    private AICarManager aiCarManager;

    private float m_SteerSensitivity = 0.05f;
    public float m_maxSpeed = 20;
    /// <summary>
    /// Speed cap written to maxSpeedForward; Update moves it between m_minSpeed and m_maxSpeed.
    /// </summary>
    float currentSpeed = 20;
    float m_minSpeed = 3;

    // 刹车最小距离
    float brakeMinDis = 15;
    /// <summary>
    /// Length of the obstacle raycasts, rolled between 40 and 50 in OnEnable.
    /// </summary>
    float chakeDistance;

    /// <summary>
    /// Last inputs sent to the VehicleController; VehicleMove steps each one toward its new target.
    /// </summary>
    private float m_steerInput;
    private float m_throlleInput;
    private float m_brakeInput;
    private float m_handBrakeInput;

    //record the stay time in collision
    public float collisionStayTime;

    void Start()
    {
        carPlayerController = CarPlayerController.instance;
        aiCarManager = AICarManager.instance;

        // Replaces any inspector value of m_maxSpeed, so the cap starts at 14.
        m_maxSpeed = 14;
        currentSpeed = m_maxSpeed;
        m_VehicleController.maxSpeedForward = currentSpeed;
    }

    public void ShowBrakeLight(bool show)
    {
        if (m_breakLightTransform)
        {
            m_breakLightTransform.gameObject.SetActive(show);
        }
    }

    private void OnEnable()
    {
        // Rolled again on every enable, so a reused car can look ahead a different distance.
        chakeDistance = Random.Range(40f, 50f);
    }

    private float CurrentSpeed
    {
        // Converts the rigidbody speed from metres per second to miles per hour.
        get { return m_rigidbody.velocity.magnitude * 2.23693629f; }
    }

    void Update()
    {
        float t_steerValue = CalAngleSteer();
        float t_throlleValue = CalThrolleValue();
        float t_brakeInput = CalBrakeValue();
        // Normal inputs go out first; when an obstacle is within brakeMinDis, the second
        // VehicleMove below overwrites them in the same frame.
        VehicleMove(t_steerValue, t_throlleValue, t_brakeInput, 0);

        //逻辑设置方向盘

        RaycastHit hit;

        float t_height = 0.4f;
        float t_forward = 1.0f;
        // Rays hit only objects on the AICar and Player layers.
        int mask = 1 << LayerMask.NameToLayer("AICar") | 1 << LayerMask.NameToLayer("Player");

        Debug.DrawRay(transform.position + transform.up * t_height + transform.forward * t_forward, transform.forward * chakeDistance, Color.blue);
        Debug.DrawRay(transform.position + transform.up * t_height + transform.right * 2.4f, transform.forward * chakeDistance, Color.blue);
        Debug.DrawRay(transform.position + transform.up * t_height - transform.right * 2.4f, transform.forward * chakeDistance, Color.blue);
        bool t_IsMid = false;
        bool t_IsRight = false;
        bool t_IsLeft = false;

        // 100 is beyond the longest ray (50), so a ray that hits nothing never becomes the nearest
        // distance.
        float t_disM = 100;
        float t_disR = 100;
        float t_disL = 100;

        t_IsMid = Physics.Raycast(transform.position + transform.up * t_height + transform.forward * t_forward, transform.forward, out hit, chakeDistance, mask);
        if (t_IsMid) t_disM = hit.distance;
        t_IsRight = Physics.Raycast(transform.position + transform.up * t_height + transform.right * 2.4f, transform.forward, out hit, chakeDistance, mask);
        if (t_IsRight) t_disR = hit.distance;
        t_IsLeft = Physics.Raycast(transform.position + transform.up * t_height - transform.right * 2.4f, transform.forward, out hit, chakeDistance, mask);
        if (t_IsLeft) t_disL = hit.distance;

        float t_dis = t_disM;
        if (t_dis > t_disR) t_dis = t_disR;
        if (t_dis > t_disL) t_dis = t_disL;

        if (t_IsMid || t_IsRight || t_IsLeft)
        {
            // Obstacle farther than 15: ease the cap toward 3 at 5 units per second. Nearer: zero
            // steer and throttle with full brake, leaving the cap as it is.
            if (t_dis > brakeMinDis)
            {
                currentSpeed = Mathf.MoveTowards(currentSpeed, m_minSpeed, 5 * Time.deltaTime);
                m_VehicleController.maxSpeedForward = currentSpeed;
            }
            else
            {
                VehicleMove(0, 0, 1, 0);
            }
            ShowBrakeLight(true);
        }
        else
        {
            // Clear road: steering sharper than 0.15 lowers the cap toward 3 at 15 per second;
            // otherwise the cap climbs back toward m_maxSpeed.
            if (Mathf.Abs(t_steerValue) > 0.15f)
            {
                currentSpeed = Mathf.MoveTowards(currentSpeed, m_minSpeed, 15 * Time.deltaTime);
                ShowBrakeLight(true);
            }
            else
            {
                currentSpeed = Mathf.MoveTowards(currentSpeed, m_maxSpeed, 15 * Time.deltaTime);
                ShowBrakeLight(false);
            }
            m_VehicleController.maxSpeedForward = currentSpeed;
        }
    }

    private void VehicleMove(float steerInput, float throlleInput, float brakeInput, float handBrakeInput)
    {
        // A step of 1 lets each value change by at most 1 per call; for example, steer going from
        // -1 to 1 reaches 0 on this call and 1 on the next.
        m_steerInput = Mathf.MoveTowards(m_steerInput, steerInput, 1);
        m_throlleInput = Mathf.MoveTowards(m_throlleInput, throlleInput, 1);
        m_brakeInput = Mathf.MoveTowards(m_brakeInput, brakeInput, 1);
        m_handBrakeInput = Mathf.MoveTowards(m_handBrakeInput, handBrakeInput, 1);

        m_VehicleController.steerInput = m_steerInput;
        m_VehicleController.throttleInput = m_throlleInput;
        m_VehicleController.brakeInput = m_brakeInput;
        m_VehicleController.handbrakeInput = m_handBrakeInput;
    }

    float CalAngleSteer()
    {
        float t_value = 0;
        if (m_driving && !m_Pause)
        {
            Vector3 targetPos = Vector3.zero;
            // Without a target, the car steers toward the world origin.
            if (m_target != null)
            {
                targetPos = m_target.position;
            }

            //1.偏移方向
            Vector3 t_targetDirection = transform.InverseTransformPoint(targetPos);
            // The target is now in the car's local space, so Atan2(x, z) is the angle from the
            // car's forward axis, positive when the target is to the right.
            float angle = (Mathf.Atan2(t_targetDirection.x, t_targetDirection.z)) * Mathf.Rad2Deg;
            // Example: 10 degrees times 0.05 gives 0.5, while 30 degrees gives 1.5, which is
            // clamped to 1. The speed magnitude is never negative, so Mathf.Sign returns 1 here.
            t_value = Mathf.Clamp(angle * m_SteerSensitivity, -1, 1) * Mathf.Sign(CurrentSpeed);
        }

        return t_value;
    }

    float CalThrolleValue()
    {
        float t_value = 0;
        if (m_driving && !m_Pause)
        {
            t_value = 0.5f;
        }

        return t_value;
    }

    float CalBrakeValue()
    {
        float t_value = 1;
        if (m_driving && !m_Pause) t_value = 0;
        return t_value;
    }

    public void Reset()
    {
        m_driving = false;
        // Stops driving and sets Pause on the RigidbodyPause component; Driving must be set true
        // again for the car to move.
        m_RigidbodyPause.Pause = true;
    }

    public void SetTarget(AICarRoad target)
    {
        m_CurrentAICarRoad = target;
        // Requires the road to have at least one waypoint; the car heads for index 0.
        m_target = m_CurrentAICarRoad.aicarWaypoints[0].transform;
    }


    public void SetTarget(AICarRoad target, Transform t)
    {
        m_CurrentAICarRoad = target;
        m_target = t;
    }

    public void SetTarget(AICarWayPoint waypoint)
    {
        //目标路段不为空，并且目标路段中有此waypoint
        if (m_CurrentAICarRoad != null && System.Array.Exists(m_CurrentAICarRoad.aicarWaypoints, x => x == waypoint))
        {
            m_target = waypoint.transform;
        }
    }

    public void SetLocalIndex(int index)
    {
        localIndex = index;
    }

    public int GetLocalIndex()
    {
        return localIndex;
    }

    public bool IsActive()
    {
        return gameObject.activeSelf;
    }

    void OnTriggerEnter(Collider other)
    {
        AICarWayPoint aiCarWayPoint = other.gameObject.GetComponent<AICarWayPoint>();
        //是Waypoint，并且属于当前路段
        if (aiCarWayPoint && System.Array.Exists(m_CurrentAICarRoad.aicarWaypoints, x => x == aiCarWayPoint))
        {
            // The next point passes through the membership check in SetTarget(AICarWayPoint), so a
            // point outside the current road leaves the target unchanged.
            SetTarget(aiCarWayPoint.getCurrentRoadNextPoint());
        }

        AICarRoad aiCarRoad = other.gameObject.GetComponent<AICarRoad>();
        if (aiCarRoad)
        {
            // Entering a road trigger switches to that road and targets its first waypoint.
            SetTarget(aiCarRoad);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        //发送碰撞后
        if (collision.gameObject.layer == LayerMask.NameToLayer("AICar") || collision.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            //如果是调用了重置恢复执行的方法，则取消
            if (IsInvoking())
            {
                CancelInvoke("ContinueSelf");
            }

            // Cancelling any pending ContinueSelf first means each new hit restarts the full
            // four-second pause instead of ending at the earlier deadline.
            PauseSelf();
        }
    }

    void OnCollisionStay(Collision collision)
    {
        // Called for each touching collider on each physics step, and zeroed when any contact
        // ends.
        collisionStayTime += Time.deltaTime;
    }

    void OnCollisionExit(Collision collision)
    {
        collisionStayTime = 0;
    }

    /// <summary>
    /// 重置恢复运行
    /// </summary>
    void PauseSelf()
    {
        m_Pause = true;
        // ContinueSelf clears Pause after 4 seconds unless a new collision cancels it.
        Invoke("ContinueSelf", 4);
    }


    void ContinueSelf()
    {
        m_Pause = false;
    }

    public float GetSpeed()
    {
        return m_VehicleController.speed;
    }
}
