/*
 * Orbits a camera around a target car. In AUTO mode it circles on its own; an EasyTouch swipe
 * switches to manual mode, and after three seconds without a swipe it returns to AUTO. The yaw
 * offset x and pitch y set the wanted angles, and the transform eases toward them each frame.
 * Distance comes from the Q/E keys or a pinch, and it is clamped and smoothed in two stages. Swipe
 * handlers are added in OnEnable and removed on disable or destroy.
 */
using UnityEngine;

public class ChoiseCarCamera : MonoBehaviour
{
    static ChoiseCarCamera _instance;
    /// <summary>
    /// Points at the camera that ran Awake most recently.
    /// </summary>
    public static ChoiseCarCamera Instance { get { return _instance; } }
    void Awake() { _instance = this; }

    public Transform target;
    public float distance = 15f;
    public float x = 0;
    public float y = 0;
    public float yMinLimit = 5f;
    public float yMaxLimit = 85f;

    public float distMinLimit = 5f;
    public float distMaxLimit = 50f;

    public float rotationDamping = 3f;

    public bool useRay = true;
    public float distDamping = 4f;

    private float wantedRotationAnglex;
    private float wantedRotationAngley;

    private float currentRotationAnglex;
    private float currentRotationAngley;

    private float dist = 0;
    private float distTmp = 0;

    private float distanceTemp;

    public LayerMask isIgnoreColliders;

    private Vector2 ptCache;

    public Camera m_Camera;

    private bool IsZoom = false;
    private float DoubleTouchCurrentDis;
    private float DoubleTouchLastDis;

    private ChoiseCarCameraMode _ChoiseCarCameraMode;
    /// <summary>
    /// The auto orbit turns this many degrees per second, and it resumes after waitTime seconds of
    /// idle.
    /// </summary>
    private float autoRotateSpeed = 30f;
    private float waitTime = 3f;
    private float idleTime;

    void Start()
    {
        // Both smoothing stages start at the configured distance, so the first frame does not
        // sweep in from zero.
        dist = distance;
        distTmp = dist;
        // Replaces any mask set in the inspector with one that holds only the Default layer.
        isIgnoreColliders = 1 << LayerMask.NameToLayer("Default");
        _ChoiseCarCameraMode = ChoiseCarCameraMode.AUTO;
    }

    void Update()
    {
        //任何操作都重新估时，超过规定时间启用AUTO模式(摄像机环绕物体)
        if (_ChoiseCarCameraMode == ChoiseCarCameraMode.AUTO)
        {
            // The auto orbit turns 30 degrees per second and eases pitch toward 20. idleTime is
            // held at 0 so the idle timer restarts once the player takes control.
            x -= autoRotateSpeed * Time.deltaTime;
            y = Mathf.LerpAngle(y, 20, Time.deltaTime); //随时间插值旋转角度
            idleTime = 0;
        }
        else
        {
            // Manual mode counts idle time. The swipe handlers reset it, so it reaches waitTime
            // only after three seconds with no swipe.
            idleTime += Time.deltaTime;
            if (idleTime >= waitTime)
            {
                _ChoiseCarCameraMode = ChoiseCarCameraMode.AUTO;
            }
        }

        //角度范围转换
        x = XQTools.ClampAngle(x, -180, 180);
		// Example with the default limits: y = 100 lies outside 5..85 and comes back as 85, while
		// x is wrapped into -180..180.
		y = XQTools.ClampAngle(y, yMinLimit, yMaxLimit);

        // x is added to the car's own yaw, so the orbit turns with the car.
        wantedRotationAngley = target.eulerAngles.y + x;
        wantedRotationAnglex = y;

        // Each frame's lerp starts from the transform's actual angles, so easing also carries on
        // smoothly after ReSetCamera snaps them.
        currentRotationAngley = this.transform.eulerAngles.y;
        currentRotationAnglex = this.transform.eulerAngles.x;

        /*摄像机绕选择汽车角度变化*/
        currentRotationAngley = Mathf.LerpAngle(currentRotationAngley, wantedRotationAngley, rotationDamping * Time.deltaTime);
        currentRotationAnglex = Mathf.LerpAngle(currentRotationAnglex, wantedRotationAnglex, rotationDamping * Time.deltaTime);

 		//取Z轴变化
        distance = Mathf.Clamp(distance, distMinLimit, distMaxLimit);
        dist = Mathf.Lerp(dist, distance, distDamping * Time.deltaTime);
        // distTmp chases dist, which in turn chases distance, so the zoom eases in as well as out.
        distTmp = Mathf.Lerp(distTmp, dist, distDamping * Time.deltaTime);

        this.transform.rotation = Quaternion.Euler(currentRotationAnglex, currentRotationAngley, 0);
        // Places the camera distTmp units behind the target along its own facing, so it keeps
        // looking at the car.
        this.transform.position = this.transform.rotation * new Vector3(0, 0, -distTmp) + target.position;

        if (Input.GetKeyDown(KeyCode.Q))
        {
            // Q moves out and E moves in by one unit per press. The clamp on the next frame keeps
            // the result within 5..50.
            distance += 1;
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            distance -= 1;
        }

        if (Input.touchCount > 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                Touch oneFinger = Input.GetTouch(0);
                Touch towFinger = Input.GetTouch(1);
                // 计算出当前两点触摸点的距离
                DoubleTouchCurrentDis = Vector2.Distance(oneFinger.position, towFinger.position);
                // On the first moved frame of a pinch, the baseline equals the current spread, so
                // the delta is 0 and distance grows by 1.
                if (!IsZoom)
                {
                    DoubleTouchLastDis = DoubleTouchCurrentDis;
                    IsZoom = true;
                }

                // 通过上下滑动的值的大小来判断物体远离还是靠近
                float pinchDelta = DoubleTouchCurrentDis - DoubleTouchLastDis;
                // Spreading the fingers moves in by 1 and pinching moves out by 1, once per frame,
                // whatever the finger speed.
                distance += pinchDelta > 0 ? -1 : 1;

                DoubleTouchLastDis = DoubleTouchCurrentDis;
            }
        }
        else
        {
            // The pinch has ended, so the next one starts from its own first distance.
            IsZoom = false;
        }
    }

    void OnEnable()
    {
        EasyTouch.On_SwipeStart += On_SwipeStart;
        EasyTouch.On_Swipe += On_Swipe;
        EasyTouch.On_SwipeEnd += On_SwipeEnd;

    }

    void OnDisable()
    {
        UnsubscribeEvent();
    }

    void OnDestroy()
    {
        UnsubscribeEvent();
    }

    /// <summary>
    /// Unsubscribe the event.
    /// </summary>
    void UnsubscribeEvent()
    {
        EasyTouch.On_SwipeStart -= On_SwipeStart;
        EasyTouch.On_Swipe -= On_Swipe;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }



    void On_SwipeStart(Gesture gesture)
    {
        // Later swipe deltas are measured from this point.
        ptCache = gesture.position;

        //改变模式为调整模式
        if (_ChoiseCarCameraMode == ChoiseCarCameraMode.AUTO)
        {
            _ChoiseCarCameraMode = ChoiseCarCameraMode.HADE;
        }
        idleTime = 0;
    }
    void On_Swipe(Gesture gesture)
	{ 
        // Two-finger drags are left to the pinch zoom in Update, so they do not rotate the camera
        // as well.
        if(EasyTouch.GetTouchCount() == 2)
        {
            return;
        }

        Vector2 ptNew = gesture.position;  
        float xOff = ptNew.x - ptCache.x;
        float yOff = ptNew.y - ptCache.y;

        // The rate is 0.3 degrees per pixel: dragging 100 px right adds 30 to x, and dragging up
        // lowers the pitch.
        x += (xOff*0.3f);
        y -= (yOff* 0.3f);

        // Moving the cache makes each delta incremental rather than measured from the swipe start.
        ptCache = ptNew;

        idleTime = 0;
    }

    void On_SwipeEnd(Gesture gesture)
    {
        idleTime = 0;
    }

    /// <summary>
    /// AUTO is the self-running orbit, and HADE is the manual mode a swipe enters.
    /// </summary>
    private enum ChoiseCarCameraMode
    {
        AUTO, HADE
    }


    /// <summary>
    /// Snaps to yaw -170 relative to the car and pitch 30 without easing, then hands control back
    /// to AUTO. Distance still takes one smoothing step.
    /// </summary>
    public void ReSetCamera()
    {
        x = -170;
        y = 30;
        x = XQTools.ClampAngle(x, -180, 180);
        y = XQTools.ClampAngle(y, yMinLimit, yMaxLimit);

        wantedRotationAngley = target.eulerAngles.y + x;
        wantedRotationAnglex = y;

        currentRotationAngley = wantedRotationAngley;
        currentRotationAnglex = wantedRotationAnglex;


        distance = Mathf.Clamp(distance, distMinLimit, distMaxLimit);
        dist = Mathf.Lerp(dist, distance, distDamping * Time.deltaTime);
        distTmp = Mathf.Lerp(distTmp, dist, distDamping * Time.deltaTime);

        this.transform.rotation = Quaternion.Euler(currentRotationAnglex, currentRotationAngley, 0);
        this.transform.position = this.transform.rotation * new Vector3(0, 0, -distTmp) + target.position;

        if (_ChoiseCarCameraMode == ChoiseCarCameraMode.HADE)
        {
            _ChoiseCarCameraMode = ChoiseCarCameraMode.AUTO;
        }
    }
}
