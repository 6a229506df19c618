/*
 * Drives the player's car in an infinite runner. The car stays near its start point while
 * distances are handed to the InfiniteObjectGenerator. Awake builds the chosen car model. Init
 * caches the singletons and layer values, resets state and disables the component until StartGame.
 * Each frame, Update raycasts down to find the platform and match its height, and checks for a
 * wall ahead. LateUpdate turns the throttle and brake button flags into a speed, passes that
 * frame's distance to the generator, and pitches the model to the road. Steering input either
 * rotates the car on turn platforms or shifts sideways within slotDistance. A crash sets
 * isCrashed, shakes the camera and, after two timed Invokes, ends the game.
 */
using UnityEngine;
using InfiniteRunner;
using InfiniteRunner.Player;
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteObjects;
using DG.Tweening;
using InfiniteRunner.InfiniteGenerator;
using UnityStandardAssets.Vehicles.Car;
using System.Collections;
using System.Collections.Generic;

public partial class CarController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened car is the one other code reaches.
    /// </summary>
    public static CarController instance;
    // received in inspector
    public Transform prefabBox;
    public Transform prefabBox2;
    public int maxCollisions;
    /// <summary>
    /// Overwritten by LoadVehicleData; ChangeSlots multiplies the per-frame sideways distance by
    /// it.
    /// </summary>
    public float horizontalSpeed = 4f;
    public float slowRotationSpeed = 1f;
    public float fastRotationSpeed = 20f;
    /// <summary>
    /// Subtracted in LateUpdate after the km/h to m/s conversion, so it is in units per second.
    /// </summary>
    public float stumbleSpeedDecrement = 10f;
    public float stumbleDuration = 4f;
    public float repeatedJumpDelay;
    public float slideDuration = 0.75f;
    public float closeAttackDistance = 3f;
    public float farAttackDistance = 6f;
    public bool restrictTurns = true;
    public bool restrictTurnsToTurnTrigger;
    public bool autoTurn = false;
    public bool autoJump = false;
    /// <summary>
    /// Seconds after an input-manager turn request during which a later non-input Turn call may
    /// still carry it out.
    /// </summary>
    public float turnGracePeriod = 0.5f;
    /// <summary>
    /// Minimum seconds between two successful Turn calls; ResetValues sets turnTime to its negative
    /// so the first turn is never blocked.
    /// </summary>
    public float simultaneousTurnPreventionTime = 2f;
    /// <summary>
    /// Added in LateUpdate while the SpeedIncrease power-up is active, in units per second.
    /// </summary>
    public float powerUpSpeedIncrease = 10f;
    /// <summary>
    /// Seconds after a revive reset during which WithinReviveGracePeriod returns true.
    /// </summary>
    public float reviveGracePeriod = 3f;
    public float jumpDownwardForce;
    public ParticleSystem coinCollectionParticleSystem;
    public ParticleSystem secondaryCoinCollectionParticleSystem;
    public ParticleSystem collisionParticleSystem;
    /// <summary>
    /// Indexed by the integer value of the active PowerUpTypes in GamePaused.
    /// </summary>
    public ParticleSystem[] powerUpParticleSystem;
    public ParticleSystem groundCollisionParticleSystem;
    public GameObject coinMagnetTrigger;

    // used throughout
    float totalMoveDistance = 0f;
    public float currentSlotPositionFloat;
    public float targetHorizontalPositionFloat;
    bool canUpdatePosition;
    float minForwardSpeed;
    float maxForwardSpeed;
    float TurnInputXCriticalValue = 0.2f;
    bool isStumbling = false;

    /// <summary>
    /// Time of the last early turn request from the input manager; Turn compares it against
    /// turnGracePeriod.
    /// </summary>
    float turnRequestTime;
    /// <summary>
    /// Direction of that stored request; a later trigger-driven Turn uses it in place of its own
    /// argument.
    /// </summary>
    bool turnRightRequest;
    /// <summary>
    /// Time of the last successful turn.
    /// </summary>
    float turnTime;
    float jumpLandTime;
    bool onGround;
    bool skipFrame = false;
    /// <summary>
    /// Hash of the last downward RaycastHit in Update; the platform lookup is redone only when it
    /// changes, and -1 after a reset forces one.
    /// </summary>
    int prevHitHashCode;
    /// <summary>
    /// Time of the last revive reset, or -1 when there has been none.
    /// </summary>
    float reviveTime;

    // cached layer masks for better performance
    int platformLayer;
    int floorLayer;
    int wallLayer;
    int obstacleLayer;
    int turnTriggerLayer;

    /// <summary>
    /// Platform currently under the car, or null after a reset.
    /// </summary>
    PlatformObject platformObject;

    // curves
    float curveMoveDistance;
    float curveTime;
    /// <summary>
    /// Segment index into platformObject.curveIndexDistanceMap used by GetCurvePoint; reset to 0.
    /// </summary>
    int curveDistanceMapIndex;
    /// <summary>
    /// Set by Turn when the generator accepts a turn onto a platform with a curve.
    /// </summary>
    bool followCurve = false;

    // coroutine additional information
    CoroutineData slideData;
    CoroutineData stumbleData;

    // order of particle effects
    bool pauseCollisionParticlePlaying = false;
    bool pauseCoinParticlePlaying = false;
    bool pauseSecondaryCoinParticlePlaying = false;
    bool pauseGroundParticlePlaying = false;

    Transform thisTransform;
    BoxCollider capsuleCollider;
    CameraController cameraController;
    InfiniteObjectGenerator infiniteObjectGenerator;
    PowerUpManager powerUpManager;
    CarGameManager gameManager;

    /// <summary>
    /// Raw layer index, compared against other.gameObject.layer in the trigger callbacks.
    /// </summary>
    int aiCarLayer;

    VehicleProperty vehicleProperty;

    /// <summary>
    /// Once set, Update and steering do nothing, and LateUpdate keeps passing distance to the
    /// generator but skips the road tilt.
    /// </summary>
    bool isCrashed;

    /// <summary>
    /// Treated as km/h: LateUpdate divides it by 3.6 to get units per second, so 36 gives 10.
    /// </summary>
    public float CarRunSpeed = 15;

    /// <summary>
    /// normalSpeed and carSlowSpeed both come from the vehicle's minSpeed in LoadVehicleData.
    /// </summary>
    float normalSpeed = 25f;

    float carSlowSpeed = 25f;
    float carhighSpeed = 108f;

    /// <summary>
    /// Set to brake.current / 20 and used as the lerp rate factor while braking; a brake value of
    /// 20 gives 1.
    /// </summary>
    float brakePerformance = 1f;

    /// <summary>
    /// Set by the throttle and brake buttons or toggled by SpeedUp and SpeedDown; UpdateSpeed reads
    /// them each frame.
    /// </summary>
    bool isSpeedUping;
    bool isSpeedDowning;

    /// <summary>
    /// Taken from the instantiated car model; crash code reparents its transform and StartGame
    /// reattaches it.
    /// </summary>
    CarEngineController carEngineController;

    /// <summary>
    /// Indexed by the integer value of the current vehicle, so the order must match that enum.
    /// </summary>
    public Transform[] CarModels;

    /// <summary>
    /// Latch so OnStraightHaveTrafficLight fires once per approach to a crossroad; leaving the
    /// 10–100 distance window clears it.
    /// </summary>
    bool isShowTrafficLightWarning;

    PlatformObject tempPlatformObject;

    /// <summary>
    /// Runs before Init, so carEngineController already exists when Init calls ResetValues.
    /// </summary>
    void Awake()
    {
        instance = this;

        CreateCarModel();
    }

    void OnEnable()
    {
        // The handlers are removed again in OnDisable, which also lets go of both buttons, so an
        // up event missed meanwhile leaves no button held.
        EasyButton.On_ButtonDown += OnEasyButtonDown;
        EasyButton.On_ButtonPress += OnEasyButtonPress;
        EasyButton.On_ButtonUp += OnEasyButtonUp;
    }

    /// <summary>
    /// GamePaused, GameOver and OverGame all set enabled to false, so each of them also releases
    /// throttle and brake through NormalSpeed here.
    /// </summary>
    void OnDisable()
    {
        EasyButton.On_ButtonDown -= OnEasyButtonDown;
        EasyButton.On_ButtonPress -= OnEasyButtonPress;
        EasyButton.On_ButtonUp -= OnEasyButtonUp;
        NormalSpeed();
    }

    /// <summary>
    /// Down and Press both set the flag, so a held button keeps it set until the matching Up event.
    /// </summary>
    private void OnEasyButtonDown(string buttonName)
    {
        if (buttonName == "BrakeButton")
        {
            isSpeedDowning = true;
        }
        else if (buttonName == "ThrottleButton")
        {
            isSpeedUping = true;
        }
    }

    private void OnEasyButtonPress(string buttonName)
    {
        if (buttonName == "BrakeButton")
        {
            isSpeedDowning = true;
        }
        else if (buttonName == "ThrottleButton")
        {
            isSpeedUping = true;
        }
    }

    private void OnEasyButtonUp(string buttonName)
    {
        if (buttonName == "BrakeButton")
        {
            isSpeedDowning = false;
        }
        else if (buttonName == "ThrottleButton")
        {
            isSpeedUping = false;
        }
    }

    /// <summary>
    /// Instantiates the model as a child at zero local position and rotation; a vehicle index
    /// outside CarModels throws.
    /// </summary>
    private void CreateCarModel()
    {
        int index = (int)GameData.Instance().vehicleDataManager.CurrentVehicle;
        Transform carModelTrans = Instantiate(CarModels[index], transform);
        carEngineController = carModelTrans.GetComponent<CarEngineController>();
        carModelTrans.localPosition = new Vector3(0, 0, 0);
        carModelTrans.localRotation = Quaternion.Euler(0, 0, 0);
    }

    /// <summary>
    /// Must run after the CameraController, InfiniteObjectGenerator, PowerUpManager and
    /// CarGameManager instances exist, because they are cached here.
    /// </summary>
    public void Init()
    {
        vehicleProperty = GameData.Instance().vehicleDataManager.GetCurrentVehicleProperty();

        LoadVehicleData(vehicleProperty);

        cameraController = CameraController.instance;
        infiniteObjectGenerator = InfiniteObjectGenerator.instance;
        powerUpManager = PowerUpManager.instance;
        gameManager = CarGameManager.instance;

        // The first two are shifted into masks; the rest stay as raw indices.
        platformLayer = 1 << LayerMask.NameToLayer("Platform");
        floorLayer = 1 << LayerMask.NameToLayer("Floor");
        wallLayer = LayerMask.NameToLayer("Wall");
        obstacleLayer = LayerMask.NameToLayer("Obstacle");
        turnTriggerLayer = LayerMask.NameToLayer("TurnTrigger");
        aiCarLayer = LayerMask.NameToLayer("AICar");
        thisTransform = transform;
        capsuleCollider = GetComponent<BoxCollider>();
        // The start pose recorded here is what a non-revive ResetValues puts the car back to.
        startPosition = thisTransform.position;
        startRotation = thisTransform.rotation;

        slideData = new CoroutineData();
        stumbleData = new CoroutineData();

        // perform the rest of the init in reset
        ResetValues(false);

        // disable until game start
        enabled = false;
    }

    /// <summary>
    /// With control.current of 12, horizontalSpeed becomes 4; with brake.current of 20,
    /// brakePerformance becomes 1.
    /// </summary>
    private void LoadVehicleData(VehicleProperty vehicleProperty)
    {
        normalSpeed = vehicleProperty.minSpeed;
        carSlowSpeed = vehicleProperty.minSpeed;
        carhighSpeed = vehicleProperty.maxSpeed.current;

        horizontalSpeed = vehicleProperty.control.current / 3;
        brakePerformance = vehicleProperty.brake.current / 20;
    }

    /// <summary>
    /// A revive keeps the position, slot and distance and starts the revive grace period. A full
    /// reset returns the car to its start pose and clears distance.
    /// </summary>
    public void ResetValues(bool fromRevive)
    {
        slideData.duration = 0f;
        stumbleData.duration = 0f;
        isStumbling = false;

        onGround = true;
        prevHitHashCode = -1;
        canUpdatePosition = true;
        pauseCollisionParticlePlaying = false;
        // With a prevention time of 2, Time.time minus -2 is at least 2, so the first Turn passes
        // the throttle check.
        turnTime = -simultaneousTurnPreventionTime;
        jumpLandTime = Time.time;
        platformObject = null;
        curveTime = -1f;
        curveMoveDistance = 0f;
        curveDistanceMapIndex = 0;
        followCurve = false;

        CarRunSpeed = normalSpeed;

        carEngineController.ResetValues();

        if (!fromRevive)
        {
            currentSlotPositionFloat = 0;
            // Slot 0 times slotDistance, so the target is always 0 here.
            targetHorizontalPositionFloat = currentSlotPositionFloat * infiniteObjectGenerator.slotDistance;
            totalMoveDistance = 0f;

            thisTransform.position = startPosition;
            thisTransform.rotation = startRotation;
            targetRotation = startRotation;
            UpdateTargetPosition(targetRotation.eulerAngles.y);

            reviveTime = -1f;
        }
        else
        {
            reviveTime = Time.time;
        }
    }

    /// <summary>
    /// Reattaches the engine model under the car, since a crash parents it to the obstacle.
    /// GameOver removes the pause handler again, so StartGame and GameOver are expected in pairs.
    /// </summary>
    public void StartGame()
    {
        enabled = true;
        carEngineController.transform.parent = transform;
        carEngineController.transform.localPosition = new Vector3(0, 0, 0);
        carEngineController.transform.localRotation = Quaternion.Euler(0, 0, 0);

        carEngineController.StartGame();
        carEngineController.gameObject.SetActiveRecursively(true);

        gameManager.OnPauseGame += GamePaused;

        isCrashed = false;
    }

    /// <summary>
    /// Does nothing after a crash.
    /// </summary>
    void Update()
    {
        if(isCrashed)
        {
            return;
        }

        Vector3 collisionVelocityFeedback = Vector3.zero;
        float distanceAboveGround = 0f;
        Debug.DrawRay(thisTransform.position + thisTransform.up * 5, -thisTransform.up * 10, Color.red);
        RaycastHit _hit;
        // Casts from 5 units above the pivot straight down, against platforms only.
        if (Physics.Raycast(thisTransform.position + thisTransform.up * 5, -thisTransform.up, out _hit, Mathf.Infinity, platformLayer))
        {
            distanceAboveGround = _hit.distance;
            PlatformObject newPlatformObject = null;
            if (prevHitHashCode != _hit.GetHashCode())
            {
                prevHitHashCode = _hit.GetHashCode();
                // Looks for a PlatformObject on the hit object first, then on its parent.
                if ((newPlatformObject = _hit.transform.GetComponent<PlatformObject>()) != null ||
                    (newPlatformObject = _hit.transform.parent.GetComponent<PlatformObject>()) != null)
                {
                    if (newPlatformObject != platformObject)
                    {
                        platformObject = newPlatformObject;
                    }
                }
            }

            // Crossroad and navigation checks run only in task mode.
            if (GameData.Instance().gameModeController.CarGameModeType == GameModeType.TaskMode)
            {
                GetCrossroads(platformObject);
            }
            Vector3 newPosition = thisTransform.position;
            newPosition.y = _hit.point.y;
            newPosition += pivotOffset;
            // Lerp rate 10 × deltaTime: at 0.02 s the car covers 20% of the height gap per frame.
            thisTransform.position = Vector3.Lerp(thisTransform.position, newPosition, Time.deltaTime * 10);
        }
        else if (Physics.Raycast(thisTransform.position + capsuleCollider.center, -thisTransform.up, out _hit, Mathf.Infinity, floorLayer))
        {
            distanceAboveGround = _hit.distance;
        }

        if (distanceAboveGround != -1f)
        {
            // Zero is the value left when neither cast hit, so the platform reference is dropped.
            if (!skipFrame && distanceAboveGround == 0f)
            {
                platformObject = null;
            }
            if (skipFrame)
            {
                skipFrame = false;
            }
            else if (distanceAboveGround != 0f)
            {
                if(thisTransform.position.y + collisionVelocityFeedback.y * Time.deltaTime < _hit.point.y) {
                    collisionVelocityFeedback.y = (_hit.point.y - thisTransform.position.y) / Time.deltaTime;
                }
            }
            onGround = false;
        }

        Debug.DrawRay(thisTransform.position + Vector3.up * 0.5f, thisTransform.forward * 1.3f, Color.cyan);
        // Anything on the wall layer within 1.3 units ahead of a point 1 unit up counts as a
        // crash.
        if (Physics.Raycast(thisTransform.position + Vector3.up, thisTransform.forward, out _hit, 1.3f, 1 << wallLayer)) {
            OnCarTriggerObstacle(_hit.transform);
        }
    }

    /// <summary>
    /// Between 10 and 100 units from the crossroad, the warning fires once and navigation is
    /// refreshed each frame with the current distance. Nearer, farther or with no crossroad, the
    /// latch is cleared and navigation hidden.
    /// </summary>
    public void GetCrossroads(PlatformObject platformObject)
    {
        var crossroad = GetCrossroad(platformObject);
        if (crossroad)
        {
            var distance = Vector3.Distance(crossroad.transform.position, transform.position);
            if (distance <= 100 && distance >= 10)
            {
                if (!isShowTrafficLightWarning)
                {
                    isShowTrafficLightWarning = true;
                    gameManager.OnStraightHaveTrafficLight(crossroad);
                }
                var roadCrossing = crossroad.gameObject.GetComponent<RoadCrossing>();
                if (roadCrossing)
                {
                    Debug.Log("xxxxxxxx");
                    GameUIManager.instance.ShowNavigation(roadCrossing, distance);
                }
            }
            else
            {
                isShowTrafficLightWarning = false;
                GameUIManager.instance.HideNavigation();
            }
        }
        else
        {
            isShowTrafficLightWarning = false;
            GameUIManager.instance.HideNavigation();
        }
    }

    /// <summary>
    /// Walks up the parent chain from the given platform to the first PlatformObject with a left or
    /// right turn. Returns null when a parent is missing or has no PlatformObject.
    /// </summary>
    public PlatformObject GetCrossroad(PlatformObject platformObject)
    {
        PlatformObject mPlatformObject = platformObject;
        bool hasTurn = false;
        do
        {
            hasTurn = mPlatformObject.leftTurn || mPlatformObject.rightTurn;
            if (!hasTurn)
            {
                var parent = mPlatformObject.transform.parent;
                if (parent)
                {
                    mPlatformObject = parent.GetComponent<PlatformObject>();
                }
                else
                {
                    mPlatformObject = null;
                }
            }
            else
            {
                break;
            }
        } while (mPlatformObject != null);

        return mPlatformObject;
    }

    /// <summary>
    /// Runs only while the game is active and the component is enabled.
    /// </summary>
    void LateUpdate()
    {
        if (!gameManager.IsGameActive())
        {
            return;
        }

        UpdateSpeed();

        // Example: CarRunSpeed 36 gives 10 units/s, and at deltaTime 0.02 the generator receives
        // 0.2 units this frame.
        float currentSpeed = CarRunSpeed / 3.6f;

        // After a crash the world still moves at the current speed, without stumble or power-up
        // changes and without the road tilt.
        if (isCrashed)
        {
            currentSpeed *= Time.deltaTime;
            totalMoveDistance += currentSpeed;
            infiniteObjectGenerator.SetMoveDirection(thisTransform.forward);
            infiniteObjectGenerator.MoveObjects(currentSpeed);
            return;
        }

        if (isStumbling) {
            currentSpeed -= stumbleSpeedDecrement;
        }
        if (powerUpManager.IsPowerUpActive(PowerUpTypes.SpeedIncrease))
        {
            currentSpeed += powerUpSpeedIncrease;
        }

        currentSpeed *= Time.deltaTime;
        totalMoveDistance += currentSpeed;
        infiniteObjectGenerator.SetMoveDirection(thisTransform.forward);
        infiniteObjectGenerator.MoveObjects(currentSpeed);

        UpdateRotationForRoad();
    }

    /// <summary>
    /// Averages the front tire positions and the rear tire positions, then casts down from 10 units
    /// above each average. The front-to-rear hit vector sets the engine model's pitch and heading.
    /// If either cast misses, the last CarDirection is reused.
    /// </summary>
    private void UpdateRotationForRoad()
    {
        float distanceAboveGround = 0f;
        RaycastHit _hit;

        float dis = 0;
        float dis2 = 0;
        Vector3 frontHitPoint = Vector3.zero;
        Vector3 rearHitPoint = Vector3.zero;
        Vector3 ray = Vector3.zero;
        bool isForntSucceded = false;
        bool isBehindSucceded = false;

        for (int i = 0; i < carEngineController.frontTire.Length; i++)
        {
            ray += carEngineController.frontTire[i].position;
        }
        ray /= carEngineController.frontTire.Length;
        ray = ray + Vector3.up * 10;
        Debug.DrawRay(ray, -Vector3.up * 50, Color.black);
        // The front cast uses platforms only; the rear cast also accepts the floor.
        if (Physics.Raycast(ray, -Vector3.up, out _hit, Mathf.Infinity, platformLayer))
        {
            dis = _hit.distance;
            frontHitPoint = _hit.point;
            isForntSucceded = true;
        }

        ray = Vector3.zero;
        for (int i = 0; i < carEngineController.rearTire.Length; i++)
        {
            ray += carEngineController.rearTire[i].position;
        }
        ray /= carEngineController.rearTire.Length;
        ray = ray + Vector3.up * 10;
        Debug.DrawRay(ray, -Vector3.up * 50, Color.black);
        if (Physics.Raycast(ray, -Vector3.up, out _hit, Mathf.Infinity, platformLayer | floorLayer))
        {
            dis2 = _hit.distance;
            rearHitPoint = _hit.point;
            isBehindSucceded = true;
        }

        if (isForntSucceded && isBehindSucceded)
        {
            Vector3 direction = frontHitPoint - rearHitPoint;
            CarDirection = direction;
            carEngineController.transform.rotation = Quaternion.LookRotation(direction.normalized);
            if (Physics.Raycast(thisTransform.position + capsuleCollider.center, -thisTransform.up, out _hit, Mathf.Infinity, platformLayer | floorLayer))
            {
                distanceAboveGround = _hit.distance;
            }
            Vector3 newPosition = thisTransform.position;
            newPosition.y = _hit.point.y;
            newPosition += pivotOffset;
            // Height follows at 40 × deltaTime, four times faster than in Update.
            thisTransform.position = Vector3.Lerp(thisTransform.position, newPosition, Time.deltaTime * 40);
        }
        else
        {
            carEngineController.transform.rotation = Quaternion.LookRotation(CarDirection.normalized);
            if (Physics.Raycast(thisTransform.position + capsuleCollider.center, -thisTransform.up, out _hit, Mathf.Infinity, platformLayer | floorLayer))
            {

                distanceAboveGround = _hit.distance;
                Vector3 newPosition = thisTransform.position;
                newPosition.y = _hit.point.y;
                newPosition += pivotOffset;
                thisTransform.position = Vector3.Lerp(thisTransform.position, newPosition, Time.deltaTime * 40);
            }
        }
    }

    /// <summary>
    /// With aboveTurn true, reports whether the current platform has a left or right turn.
    /// Otherwise it reports whether the platform has a slope. With no platform it returns false.
    /// </summary>
    public bool AbovePlatform(bool aboveTurn)
    {
        if (platformObject != null)
        {
            if (aboveTurn)
            {
                return platformObject.rightTurn || platformObject.leftTurn;
            }
            else
            {
                return platformObject.slope != PlatformSlope.None;
            }
        }
        return false;
    }

    /// <summary>
    /// Ignored when disabled or already crashed, so a run crashes at most once. The engine model is
    /// parented under the hit object's parent so it is carried with that object from now on.
    /// </summary>
    void OnCarTriggerObstacle(Transform obj)
    {
        if(!enabled)
        {
            return;
        }

        if(isCrashed)
        {
            return;
        }

        carEngineController.enabled = false;

        carEngineController.transform.parent = obj.parent;

        isCrashed = true;

        cameraController.Shake();
        // OnCarCrash follows after 0.5 s and OverGame 1 s later, so the game ends 1.5 s after the
        // hit.
        Invoke("OnCarCrash", 0.5f);
    }

    /// <summary>
    /// Also sets isCrashed, so calling it directly still stops the car.
    /// </summary>
    public void OnCarCrash()
    {
        isCrashed = true;

        Invoke("OverGame", 1f);


    }

    /// <summary>
    /// Returns true only when the turn is carried out, which updates the generator's spawn
    /// direction. It first refreshes the platform, then applies the rules below for input-manager
    /// calls and trigger calls.
    /// </summary>
    public bool Turn(bool rightTurn, bool fromInputManager)
    {
        // prevent turn multiple times as only one is reasonable
        if (Time.time - turnTime < simultaneousTurnPreventionTime)
        {
            return false;
        }

        RaycastHit _hit;
        // attempt to find platformObject if none found
        if (Physics.Raycast(thisTransform.position + capsuleCollider.center, -thisTransform.up, out _hit, Mathf.Infinity, platformLayer))
        {
            PlatformObject newPlatformObject = null;
            if ((newPlatformObject = _hit.transform.GetComponent<PlatformObject>()) != null ||
                (newPlatformObject = _hit.transform.parent.GetComponent<PlatformObject>()) != null)
            {
                if (newPlatformObject != platformObject)
                {
                    platformObject = newPlatformObject;
                }
            }
        }

        bool abovePlatform = AbovePlatform(true);
        // Restricted case: input-manager calls only store the request. Other calls, without
        // power-up, autoTurn or grace period, succeed in godMode, or when above a turn platform
        // within turnGracePeriod of a request. Example: a request at 10.0 s and a trigger at 10.3
        // s with grace 0.5 passes.
        if (restrictTurns && (!abovePlatform || restrictTurnsToTurnTrigger))
        {
            if ( fromInputManager ) {
                // store request because it may be early
                turnRequestTime = Time.time;
                turnRightRequest = rightTurn;
                return false;
            } else if (!powerUpManager.IsPowerUpActive(PowerUpTypes.Invincibility) 
                    && !powerUpManager.IsPowerUpActive(PowerUpTypes.SpeedIncrease) 
                    && !autoTurn && !WithinReviveGracePeriod()) {
                // if we know we're going to turn make sure to update it to the requested turn value
                // so that the road will be correct if we executed a jump or if we were past the exact point to perform the turn
                rightTurn = turnRightRequest;

                if (!gameManager.godMode && (Time.time - turnRequestTime > turnGracePeriod || !abovePlatform)) {
                    return false;
                }
            }
        }
        else if (!fromInputManager && !autoTurn && !gameManager.godMode && (!restrictTurns || Time.time - turnRequestTime > turnGracePeriod)
                && !powerUpManager.IsPowerUpActive(PowerUpTypes.Invincibility) 
                && !powerUpManager.IsPowerUpActive(PowerUpTypes.SpeedIncrease) 
                && !WithinReviveGracePeriod()) {
            return false;
        }

        turnTime = Time.time;

        // The new forward is the platform's right axis, negated for a left turn.
        Vector3 forward = platformObject.GetTransform().right * (rightTurn ? 1 : -1);
        Vector3 newPosition;
        canUpdatePosition = infiniteObjectGenerator.UpdateSpawnDirection(forward, false, rightTurn, abovePlatform, out newPosition);
        // A curved platform is followed through followCurve; otherwise the heading snaps straight
        // to the new forward.
        if (canUpdatePosition && platformObject.curveLength > 0f)
        {
            followCurve = true;
        }
        else
        {
            targetRotation = Quaternion.LookRotation(forward);
        }

        return true;
    }
    /// <summary>
    /// Ignored when disabled or crashed. Example: x 0.1 gives a target of 0.4, and x 0.3 gives 1.2,
    /// clamped to 1. steerInput moves 5 × deltaTime of the way there, 10% per frame at 0.02 s.
    /// </summary>
    public void InputAccelerationX(float x)
    {
        if (!enabled)
        {
            return;
        }

        if(isCrashed)
        {
            return;
        }

        float targetSteer = Mathf.Clamp(x * 4, -1, 1);

        inputSteerX = targetSteer;
        steerInput = Mathf.Lerp(steerInput, targetSteer, 5 * Time.deltaTime);

        // On a turn platform SetAccelerationX rotates the car and there is no sideways shift;
        // elsewhere the smoothed value shifts lanes.
        if (SetAccelerationX(x))
        {

        }
        else
        {
            ChangeSlotsByAccelerationX(steerInput);
        }
    }

    /// <summary>
    /// Last clamped steering target, shown as a slider in the inspector.
    /// </summary>
    [Range(-1f, 1.0f)]
    public float inputSteerX;

    /// <summary>
    /// Smoothed steering value passed to ChangeSlots.
    /// </summary>
    float steerInput;

    #region 设置转弯

    /// <summary>
    /// Last turn trigger handled, so the same trigger does not fire again on the following frames.
    /// </summary>
    Transform turnTriggerObj;

    private void ChangeSlotsByAccelerationX(float f)
    {
        ChangeSlots(f);
    }
    /// <summary>
    /// Receives the unclamped x, so the turn rate is 180 × f degrees per second: f 0.5 gives 90°/s,
    /// 1.8° at 0.02 s. A new trigger within 1.3 units ahead sets the spawn direction and target
    /// rotation to the trigger's forward. Returns whether the car is on a turn platform.
    /// </summary>
    private bool SetAccelerationX(float f)
    {
        RaycastHit _hit;
        // attempt to find platformObject if none found
        if (Physics.Raycast(thisTransform.position + capsuleCollider.center, -thisTransform.up, out _hit, Mathf.Infinity, platformLayer))
        {
            PlatformObject newPlatformObject = null;
            if ((newPlatformObject = _hit.transform.GetComponent<PlatformObject>()) != null ||
                (newPlatformObject = _hit.transform.parent.GetComponent<PlatformObject>()) != null)
            {
                if (newPlatformObject != platformObject)
                {
                    platformObject = newPlatformObject;
                }
            }
        }

        bool abovePlatform = AbovePlatform(true);
        if (abovePlatform)
        {
            float turnRate = 180 * f;
            float turnAngle = turnRate * Time.deltaTime;
            thisTransform.Rotate(thisTransform.up, turnAngle);
        }

        if (Physics.Raycast(thisTransform.position + Vector3.up, thisTransform.forward, out _hit, 1.3f, 1 << turnTriggerLayer) && _hit.collider.transform != turnTriggerObj)
        {

            Vector3 newForward = _hit.collider.transform.forward;
            Vector3 newPosition;
            // Counts as a right turn when the trigger's forward is within 0.1° of its parent's
            // right axis.
            bool isRightTurn = Vector3.Angle(_hit.collider.transform.forward, _hit.collider.transform.parent.right) < 0.1f;
            canUpdatePosition = infiniteObjectGenerator.UpdateSpawnDirection(newForward, false, isRightTurn, abovePlatform, out newPosition);
            targetRotation = Quaternion.LookRotation(newForward);
            turnTriggerObj = _hit.collider.transform;

            var roadTrigger = _hit.collider.gameObject.GetComponent<RoadTrigger>();
            if (roadTrigger)
            {
                roadTrigger.OnTrigged();
            }
        }
        // Off turn platforms the car eases toward targetRotation at up to 180 × |f| degrees per
        // second, so with f of zero it does not rotate.
        if (thisTransform.rotation != targetRotation && !abovePlatform)
        {
            float maxTurnStep = Time.deltaTime * 180 * Mathf.Abs(f);
            thisTransform.rotation = Quaternion.RotateTowards(thisTransform.rotation, targetRotation, maxTurnStep);
        }
        return abovePlatform;
    }
    #endregion

    /// <summary>
    /// Passes the steer to the engine, then reads the generator's lateral offset along the axis
    /// crossing the heading. Sideways moves are allowed only while that offset stays within
    /// ±slotDistance. Each move is |steer| × deltaTime × horizontalSpeed: steer 1, deltaTime 0.02
    /// and speed 4 give 0.08 units.
    /// </summary>
    public void ChangeSlots(float steer)
    {
        carEngineController.SteerInput = steer;
        Vector3 offset = infiniteObjectGenerator.GetTurnOffset();
        var sinNum = Mathf.Sin(targetRotation.eulerAngles.y * Mathf.Deg2Rad);
        var cosNum = Mathf.Cos(targetRotation.eulerAngles.y * Mathf.Deg2Rad);
        if (steer < 0)
        {
            // A sine near 0 means a heading along ±Z, so the x offset is used, signed by -cos.
            // Otherwise z is used, signed by sin. Example: at yaw 0, steering left continues while
            // offset.x is below slotDistance.
            if (Mathf.Abs(sinNum) < 0.1f)
            {
                if (-cosNum * offset.x > -infiniteObjectGenerator.slotDistance)
                {
                    infiniteObjectGenerator.SetMoveDirection(-thisTransform.right);
                    infiniteObjectGenerator.MoveObjects(Mathf.Abs(steer) * Time.deltaTime * horizontalSpeed);
                }
            }
            else
            {
                if (sinNum * offset.z > -infiniteObjectGenerator.slotDistance)
                {
                    infiniteObjectGenerator.SetMoveDirection(-thisTransform.right);
                    infiniteObjectGenerator.MoveObjects(Mathf.Abs(steer) * Time.deltaTime * horizontalSpeed);
                }
            }
        }
        else if (steer > 0)
        {
            if (Mathf.Abs(sinNum) < 0.1f)
            {
                if (-cosNum * offset.x < infiniteObjectGenerator.slotDistance)
                {
                    infiniteObjectGenerator.SetMoveDirection(thisTransform.right);
                    infiniteObjectGenerator.MoveObjects(Mathf.Abs(steer) * Time.deltaTime * horizontalSpeed);
                }
            }
            else
            {
                if (sinNum * offset.z < infiniteObjectGenerator.slotDistance)
                {
                    infiniteObjectGenerator.SetMoveDirection(thisTransform.right);
                    infiniteObjectGenerator.MoveObjects(Mathf.Abs(steer) * Time.deltaTime * horizontalSpeed);
                }
            }
        }
    }

    /// <summary>
    /// Ignores the angle and always restores the start position as the target.
    /// </summary>
    void UpdateTargetPosition(float yAngle)
    {
        targetPosition = startPosition;
    }

    /// <summary>
    /// Aligning targetRotation with the new forward stops SetAccelerationX from rotating the car
    /// back toward an old heading.
    /// </summary>
    public void UpdateForwardVector(Vector3 forward)
    {
        thisTransform.forward = forward;
        targetRotation = thisTransform.rotation;
        UpdateTargetPosition(targetRotation.eulerAngles.y);
        Vector3 position = thisTransform.position;
        position.Set(targetPosition.x, thisTransform.position.y, targetPosition.z);
    }

    /// <summary>
    /// Treats curveIndexDistanceMap entries as segment end distances and advances at most one
    /// segment per call, storing it only when updateMapIndex is true. Example: map [5, 12], index
    /// 0, distance 8 gives index 1 and t = (8-5)/(12-5) ≈ 0.43. It needs at least index + 3 control
    /// points.
    /// </summary>
    private Vector3 GetCurvePoint(float distance, bool updateMapIndex)
    {
        int newCurveMapDistanceIndex = curveDistanceMapIndex;
        float distanceToCheck = platformObject.curveIndexDistanceMap[newCurveMapDistanceIndex];
        if (distance > distanceToCheck && newCurveMapDistanceIndex < platformObject.curveIndexDistanceMap.Count - 1)
        {
            newCurveMapDistanceIndex++;
            if (updateMapIndex)
            {
                curveDistanceMapIndex = newCurveMapDistanceIndex;
            }
        }
        float curveT = 0f;
        if (newCurveMapDistanceIndex > 0)
        {
            float prevDistance = platformObject.curveIndexDistanceMap[newCurveMapDistanceIndex - 1];
            curveT = (distance - prevDistance) / (platformObject.curveIndexDistanceMap[newCurveMapDistanceIndex] - prevDistance);
        }
        else
        {
            curveT = distance / platformObject.curveIndexDistanceMap[newCurveMapDistanceIndex];
        }

        curveT = Mathf.Clamp01(curveT);
        // performing multiple curves to smooth the travelling is necessary since the distance is not determined
        // by the curve's t value -- previously the car was moving up and down as the curve had to change its
        // segment
        Vector3 start;
        // Bezier ends are the midpoints between neighbouring control points, except at the first
        // and last points, so successive segments join smoothly.
        if (newCurveMapDistanceIndex == 0)
        {
            start = platformObject.controlPoints[newCurveMapDistanceIndex];
        }
        else
        {
            start = (platformObject.controlPoints[newCurveMapDistanceIndex] + platformObject.controlPoints[newCurveMapDistanceIndex + 1]) / 2f;
        }
        Vector3 middle = platformObject.controlPoints[newCurveMapDistanceIndex + 1];
        Vector3 end;
        if ((newCurveMapDistanceIndex + 2) == (platformObject.controlPoints.Count - 1))
        {
            end = platformObject.controlPoints[newCurveMapDistanceIndex + 2];
        }
        else
        {
            end = (platformObject.controlPoints[newCurveMapDistanceIndex + 1] + platformObject.controlPoints[newCurveMapDistanceIndex + 2]) / 2f;
        }

        return platformObject.GetTransform().TransformPoint(InfiniteRunnerStarterPackUtility.CalculateBezierPoint(start, middle, end, curveT));

    }

    public bool InAir()
    {
        return !onGround;
    }

    /// <summary>
    /// Example: reviveTime 50 and grace 3 give true until 53; -1 means no revive has happened.
    /// </summary>
    public bool WithinReviveGracePeriod()
    {
        return reviveTime != -1f && Time.time < reviveTime + reviveGracePeriod;
    }

    /// <summary>
    /// Same crash sequence as OnCarTriggerObstacle, except the engine model is parented to the
    /// obstacle itself.
    /// </summary>
    public void ObstacleCollision(Transform obstacle, Vector3 position)
    {
        if (!enabled)
        {
            return;
        }

        if(isCrashed)
        {
            return;
        }

        carEngineController.enabled = false;

        carEngineController.transform.parent = obstacle;

        isCrashed = true;

        cameraController.Shake();

        Invoke("OnCarCrash", 0.5f);
    }

    /// <summary>
    /// Disabling first also runs OnDisable, which releases throttle and brake.
    /// </summary>
    public void OverGame()
    {
        enabled = false;
        CarGameManager.instance.GameOver(CarGameOverType.Obstacle, true);
    }

    /// <summary>
    /// startTime is recorded on each run so stumbleData can work out the remaining duration when
    /// the game pauses.
    /// </summary>
    IEnumerator Stumble()
    {
        stumbleData.startTime = Time.time;
        yield return new WaitForSeconds(stumbleData.duration);
        isStumbling = false;
    }

    /// <summary>
    /// Moves the car and camera down by the same amount so their vertical offset is kept; a
    /// negative amount raises both.
    /// </summary>
    public void TransitionHeight(float amount)
    {
        Vector3 position = thisTransform.position;
        position.y -= amount;
        thisTransform.position = position;
        position = cameraController.transform.position;
        position.y -= amount;
        cameraController.transform.position = position;
    }

    public void CoinCollected(bool primaryCoin)
    {
    }

    public void ActivatePowerUp(PowerUpTypes powerUpType, bool activate)
    {
    }

    /// <summary>
    /// Removes the pause handler added in StartGame and stops both the engine and this component.
    /// </summary>
    public void GameOver(CarGameOverType gameOverType)
    {
        ActivatePowerUp(powerUpManager.GetActivePowerUp(), false);
        gameManager.OnPauseGame -= GamePaused;
        carEngineController.enabled = false;
        enabled = false;
    }

    /// <summary>
    /// A stumble is stopped by name and its duration recomputed on pause, then restarted on resume;
    /// the string form of StartCoroutine is what allows StopCoroutine by name.
    /// </summary>
    void GamePaused(bool paused)
    {
        ParticleSystem particleSystem = null;
        InfiniteRunner.Game.PowerUpTypes activePowerUp = powerUpManager.GetActivePowerUp();
        if (activePowerUp != InfiniteRunner.Game.PowerUpTypes.None)
        {
            particleSystem = powerUpParticleSystem[(int)activePowerUp];
        }

        if (isStumbling)
        {
            if (paused)
            {
                StopCoroutine("Stumble");
                stumbleData.CalcuateNewDuration();
            }
            else
            {
                StartCoroutine("Stumble");
            }
        }

        enabled = !paused;
    }

    #region 有关速度的方法
    /// <summary>
    /// Braking aims at carSlowSpeed at rate deltaTime × brakePerformance. Throttle aims at
    /// carhighSpeed at 0.2 × deltaTime. With neither, speed drifts to carSlowSpeed at 0.08 ×
    /// deltaTime. Example: 100 braking to 40 with deltaTime 0.02 and brake 1 gives 98.8.
    /// </summary>
    void UpdateSpeed()
    {
        float targetSpeed = normalSpeed;
        float interpolationSpeed = 0;

        if (isSpeedDowning)
        {
            targetSpeed = carSlowSpeed;
            interpolationSpeed = Time.deltaTime * brakePerformance;
        }
        else if (isSpeedUping)
        {
            targetSpeed = carhighSpeed;
            interpolationSpeed = Time.deltaTime * 0.2f;
        }
        else if (!isSpeedDowning && !isSpeedUping)
        {
            //停车
            targetSpeed = carSlowSpeed;
            interpolationSpeed = Time.deltaTime * 0.08f;
        }

        // The engine sees the speed before this frame's lerp.
        UpdateCarEngine(CarRunSpeed, targetSpeed);
        CarRunSpeed = Mathf.Lerp(CarRunSpeed, targetSpeed, interpolationSpeed);
    }

    /// <summary>
    /// A gap within ±0.2 counts as steady. RangeRotateX is |current − target| divided by (high −
    /// normal): current 50, target 108 and normal 40 give 58 / 68 ≈ 0.85.
    /// </summary>
    void UpdateCarEngine(float currentSpeed, float targetSpeed)
    {
        float rangeRotateX = currentSpeed - targetSpeed;
        if (rangeRotateX < -0.2f)
        {
            carEngineController.IsSpeedUping = true;
            carEngineController.IsSpeedDowning = false;
            rangeRotateX /= carhighSpeed - normalSpeed;
        }
        else if (rangeRotateX > 0.2f)
        {
            carEngineController.IsSpeedUping = false;
            carEngineController.IsSpeedDowning = true;
            rangeRotateX /= carhighSpeed - normalSpeed;
        }
        else
        {
            carEngineController.IsSpeedUping = false;
            carEngineController.IsSpeedDowning = false;
            rangeRotateX /= carhighSpeed - normalSpeed;
        }
        carEngineController.RangeRotateX = Mathf.Abs(rangeRotateX);
    }

    /// <summary>
    /// SpeedUp and SpeedDown toggle their own flag and clear the other, so at most one is set.
    /// </summary>
    public void SpeedUp()
    {
        isSpeedUping = !isSpeedUping;
        isSpeedDowning = false;
    }

    public void SpeedDown()
    {
        isSpeedDowning = !isSpeedDowning;
        isSpeedUping = false;
    }

    public void NormalSpeed()
    {
        isSpeedDowning = false;
        isSpeedUping = false;
    }

    #endregion

    /// <summary>
    /// True while at least one AI car is inside this trigger.
    /// </summary>
    public bool isTriggedOther;

    /// <summary>
    /// AI car objects currently overlapping; only the keys matter.
    /// </summary>
    public Dictionary<GameObject, bool> dictionary = new Dictionary<GameObject, bool>();

    public void OnTriggerEnter(Collider other)
    {
        Debug.LogError($" OntriggerEnter other.gameObject.layer = " + LayerMask.LayerToName(other.gameObject.layer));

        if (other.gameObject.layer == aiCarLayer)
        {
            Debug.Log($"OntriggerEnter AICar");
            // A second enter from the same object before its exit throws, because Dictionary.Add
            // rejects duplicate keys.
            dictionary.Add(other.gameObject, true);
            isTriggedOther = true;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == aiCarLayer)
        {
            if (dictionary.ContainsKey(other.gameObject))
            {
                dictionary.Remove(other.gameObject);
                // The flag clears only when the last overlapping AI car leaves.
                if (dictionary.Count < 1)
                {
                    isTriggedOther = false;
                }
            }
        }

        if (other.gameObject.layer == wallLayer)
        {
            Debug.Log($"OnTriggerExit wallLayer");
        }
    }
}
