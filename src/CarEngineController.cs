/*
 * Animates the car model's cosmetic motion each frame while a run is active and not paused. Yaw
 * and body roll follow steerInput, and body pitch follows the speed-up and speed-down flags. The
 * front tires and the steering wheel model turn with steering, and all four tire meshes spin.
 * Start caches the CarGameManager and CarController singletons, so both must exist by then. A lane
 * position magnitude of 1 or more from CarController cancels yaw and roll.
 */
using UnityEngine;

public class CarEngineController : MonoBehaviour
{
    public Transform carBody;
    public Transform[] frontTire;
    public Transform[] rearTire;

    private CarController carController;

    bool isSpeedUping;
    public bool IsSpeedUping { get => isSpeedUping; set => isSpeedUping = value; }

    bool isSPeedDowning;
    public bool IsSpeedDowning { get => isSPeedDowning; set => isSPeedDowning = value; }

    [Range(-1, 1)]
    public float steerInput;
    public float SteerInput { get => steerInput; set => steerInput = value; }

    public Transform wheel;

    CarGameManager gameManager;
    [Range(0, 1)]
    private float rangeRotateX;
    /// <summary>
    /// Scales the pitch amount: at 0.6 the body pitches 5 * 0.6 = 3 degrees.
    /// </summary>
    public float RangeRotateX { get => rangeRotateX; set => rangeRotateX = value; }

    private float bodyRotationZ = 3;    //The more tilt to the side
    private float frontTireAngle = 15;  //The more wheel cheek corners
    private float bodyRotationY = 5;   //The bigger the head, the more deflection 
    private float bodyRotationX = 5;   //The larger the stroke of the body 

    void Awake()
    {

    }

    void Start()
    {
        gameManager = CarGameManager.instance;
        carController = CarController.instance;
    }

    /// <summary>
    /// Restores the root, body and front tire rotations to identity; the rear tires and the
    /// steering wheel model keep their current rotation.
    /// </summary>
    public void ResetValues()
    {
        transform.localRotation = Quaternion.identity;
        carBody.localRotation = Quaternion.identity;
        foreach (var item in frontTire)
        {
            item.localRotation = Quaternion.identity;
        }
    }

    public void StartGame()
    {
        enabled = true;
    }

    void Update()
    {
        if (!gameManager.IsGameActive() || gameManager.IsGamePaused()) return;
        UpdateRotation();
        UpdateCarBodyRotationZ();
        UpdateCarBodyRotationX();
        UpdateTireSteerAngle();
        UpdateTireRotation();
    }

    /// <summary>
    /// Update car Y rotation
    /// </summary>
    void UpdateRotation()
    {
        Quaternion targetRotation = Quaternion.identity;
        // At |currentSlotPositionFloat| >= 1 the yaw target is 0 and the root drops any roll.
        // Below that, yaw is bodyRotationY * steerInput, e.g. 5 * 0.5 = 2.5 degrees. Both branches
        // copy the body's current pitch into the root's target.
        if (Mathf.Abs(carController.currentSlotPositionFloat) >= 1)
        {
            targetRotation.eulerAngles = new Vector3(carBody.localRotation.eulerAngles.x, 0, 0);
        }
        else
        {
            targetRotation.eulerAngles = new Vector3(carBody.localRotation.eulerAngles.x, bodyRotationY * steerInput, carBody.localRotation.eulerAngles.z);
        }
        // Lerp with t = deltaTime * 10 closes about a sixth of the remaining angle per frame at 60
        // fps, so the turn eases in instead of snapping.
        transform.localRotation = Quaternion.Lerp(transform.localRotation, targetRotation, Time.deltaTime * 10);
    }

    /// <summary>
    /// Update carbody rotaion relevant value 
    /// </summary>
    void UpdateCarBodyRotationZ()
    {
        Quaternion targetRotation = Quaternion.identity;
        // Roll is steerInput * bodyRotationZ, so full steering gives a 3 degree lean; it returns
        // to 0 under the same slot-position limit that cancels yaw.
        if (Mathf.Abs(carController.currentSlotPositionFloat) < 1)
        {
            targetRotation.eulerAngles = new Vector3(
                 carBody.localRotation.eulerAngles.x,
                 carBody.localRotation.eulerAngles.y,
                 steerInput * bodyRotationZ);
        }
        else
        {
            targetRotation.eulerAngles = new Vector3(carBody.localRotation.eulerAngles.x, carBody.localRotation.eulerAngles.y, 0);
        }
        carBody.localRotation = Quaternion.Lerp(carBody.localRotation, targetRotation, Time.deltaTime * 10);
    }

    /// <summary>
    /// Update body roation x
    /// </summary>
    void UpdateCarBodyRotationX()
    {
        Quaternion targetRotation = Quaternion.identity;
        // Speeding up pitches by -bodyRotationX * rangeRotateX and slowing down by the positive
        // value. The speed-up flag is checked first, so it wins if both are set.
        if (isSpeedUping)
        {
            targetRotation.eulerAngles = new Vector3(
                 -bodyRotationX * rangeRotateX,
                 carBody.localRotation.eulerAngles.y,
                 carBody.localRotation.eulerAngles.z);
        }
        else if (isSPeedDowning)
        {
            targetRotation.eulerAngles = new Vector3(
                 bodyRotationX * rangeRotateX,
                 carBody.localRotation.eulerAngles.y,
                 carBody.localRotation.eulerAngles.z);
        }
        else
        {
            targetRotation.eulerAngles = new Vector3(
                 0,
                 carBody.localRotation.eulerAngles.y,
                 carBody.localRotation.eulerAngles.z);
        }
        // The lerp factor of 3 is smaller than the 10 used for yaw and roll, so pitch settles more
        // slowly.
        carBody.localRotation = Quaternion.Lerp(carBody.localRotation, targetRotation, Time.deltaTime * 3);
    }

    void UpdateTireSteerAngle()
    {
        foreach (var item in frontTire)
        {
            // Tires turn steerInput * 15 degrees while keeping their current x spin, e.g. 0.5
            // gives 7.5 degrees.
            Quaternion qua = Quaternion.Euler(
                item.localRotation.eulerAngles.x,
                steerInput * frontTireAngle,
                item.localRotation.eulerAngles.z);
            item.localRotation = Quaternion.Lerp(item.localRotation, qua, Time.deltaTime * 20);
            // The wheel model is set directly, not lerped: steerInput 0.5 gives -170 degrees of
            // roll.
            float wheelAngle = ((-steerInput * 340));
            wheel.localRotation = Quaternion.Euler(wheel.localRotation.eulerAngles.x, wheel.localRotation.eulerAngles.y, wheelAngle);
        }
    }

    /// <summary>
    /// Turn wheel
    /// </summary>
    void UpdateTireRotation()
    {
        ///car Animation
        frontTire[0].GetChild(0).transform.Rotate(360 * Time.deltaTime * 3, 0, 0);
        // Each spin is 360 * 3 = 1080 degrees per second, three turns a second whatever the
        // vehicle speed. Both tire arrays need at least two entries, each with a child at index 0.
        frontTire[1].GetChild(0).transform.Rotate(360 * Time.deltaTime * 3, 0, 0);
        rearTire[0].GetChild(0).transform.Rotate(360 * Time.deltaTime * 3, 0, 0);
        rearTire[1].GetChild(0).transform.Rotate(360 * Time.deltaTime * 3, 0, 0);
    }



}
