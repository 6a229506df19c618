/*
 * Drives the player car in an endless road game: Init caches the singleton managers and the
 * vehicle physics controller, StartGame enables the script, and each Update asks the road
 * generator to follow the car, adapts steering to speed, tracks mileage and casts a ray down to
 * find the road piece under the car. That road piece feeds the guideboard and crossroad navigation
 * UI, and a timer that puts the car back if it faces the wrong way for too long. Road triggers
 * call Turn, which redirects road spawning and adds the finished leg to the mileage total.
 * Collisions subtract impact speed from a 50-point life pool, with a cooldown, and at zero the car
 * is frozen and the game manager is told the game is over.
 */
using UnityEngine;
using InfiniteRunner.Player;
using EVP;
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteGenerator;
using InfiniteRunner.InfiniteObjects;
using DG.Tweening;
public class CarPlayerController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can reach the car from their Start onward; the last instance
    /// to wake replaces any earlier one.
    /// </summary>
    public static CarPlayerController instance;

    // Reference to infinite object generator  
    InfiniteObjectGenerator infiniteObjectGenerator;

    // Array of particle system for the vehicle  
    public ParticleSystem[] powerUpParticleSystem;

    // Grace period before player can become crashed on hitting an obstacle.  
    public float reviveGracePeriod = 3.0f;
    /// <summary>
    /// Time.time when a revive began, or -1 when no revive is active; read by
    /// WithinReviveGracePeriod.
    /// </summary>
    float reviveTime;
    bool isCrashed = false; // has player crashed  
    CameraController cameraController;
    CarGameManager gameManager;

    PowerUpManager powerUpManager;
    //reference to the rigidbodypause component  
    RigidbodyPause rigidbodyPause;

    /// <summary>
    /// Bit mask for the layer named Platform, built in Start; all three downward rays in this class
    /// are limited to it.
    /// </summary>
    LayerMask platformLayer;

    /// <summary>
    /// Road piece last found under the car; updated by Update and Turn and passed to the navigation
    /// helpers.
    /// </summary>
    PlatformObject platformObject;
    // Start position for player  
    Vector3 startPosition;
    Quaternion startRotation;
    /// <summary>
    /// Where the current straight leg started; CalculateCarMoveDistance measures from here and Turn
    /// moves it to the car's position.
    /// </summary>
    Vector3 m_CarStartPosition;
    /// <summary>
    /// Written by the generator through the out argument in Turn.
    /// </summary>
    float turnOffset;

    // Reference to the carinput controller script  
    CarInputController carInputController;

    public GameObject carInMirror;
    
    /// <summary>
    /// Life pool out of 50; the LifeValue setter reports it to the maintenance UI as a fraction of
    /// 50.
    /// </summary>
    float lifeValue = 50;
    /// <summary>
    /// Time of the last counted hit; set in Start, so hits in the first timeRate seconds cost no
    /// life.
    /// </summary>
    float lastHitTime = 0;
    /// <summary>
    /// Minimum seconds between two hits that cost life.
    /// </summary>
    float timeRate = 4;
    /// <summary>
    /// Seconds spent facing against a straight road piece; at angleTimeRate (7) the car is put
    /// back.
    /// </summary>
    float angleTime = 0;
    float angleTimeRate = 7;

    /// <summary>
    /// True while the car faces more than 90 degrees away from the straight piece under it;
    /// oppositePosition keeps where that began.
    /// </summary>
    bool isOpposite;
    Vector3 oppositePosition = Vector3.zero;

    /// <summary>
    /// Setting the value also pushes lifeValue / 50 to the maintenance UI, e.g. 35 shows 0.7; the
    /// value is not clamped, so a large hit can take it below zero.
    /// </summary>
    public float LifeValue
    {
        get
        {
            return lifeValue;
        }
        set
        {
            lifeValue = value;
            float per = lifeValue / 50;
            CarMaintainUIController.instance.SetmainTainPercent(per);
        }
    }

    RCC_CarControllerV3 vehicleControllerV3;

    /// <summary>
    /// Mileage of finished legs; the current leg is added on top by CalculateCarMoveDistance.
    /// </summary>
    float allDistance = 0;
    float currentRoadDistance = 0;

    /// <summary>
    /// Hash of the last RaycastHit handled, so the platform lookup in Update runs again only when
    /// that hash changes.
    /// </summary>
    int prevHitHashCode = 0;

    CarPlayerParticlesController carPlayerParticlesController;
    CarPlayerAIController m_CarPlayerAIController;

    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Builds the platform mask, starts the hit cooldown and picks up the particle helper from a
    /// child named Particles.
    /// </summary>
    private void Start()
    {
        platformLayer = (LayerMask)(1 << LayerMask.NameToLayer("Platform"));
        lastHitTime = Time.time;

        Transform tra = transform.Find("Particles");
        if (tra)
        {
            carPlayerParticlesController = tra.GetComponent<CarPlayerParticlesController>();
        }
    }
    /// <summary>
    /// Must run before StartGame, ResetValues or the collision handlers, since they use the
    /// references cached here; it also sets the vehicle controller's externalController flag and
    /// records the spawn pose that a full reset returns to.
    /// </summary>
    public void Init()
    {
        // Initialize variables
        // Get infiniteObjectGenerator object
        infiniteObjectGenerator = InfiniteObjectGenerator.instance;
        cameraController = CameraController.instance;//获取摄像机组件
        gameManager = CarGameManager.instance;//获取游戏管理类
        powerUpManager = PowerUpManager.instance;//获取自定义的道具管理类

        vehicleControllerV3 = GetComponent<RCC_CarControllerV3>();
        vehicleControllerV3.externalController = true;

        // Get the RigidbodyPause component
        rigidbodyPause = GetComponent<RigidbodyPause>();

        carInputController = GetComponent<CarInputController>();
        //获取汽车的初始位置以及初始朝向,以及初始的运动状态等参数  
        startPosition = transform.position;
        startRotation = transform.rotation;
        // Starts at the full 30-degree lock; CalculateSteerAngle narrows it as speed rises.
        vehicleControllerV3.steerAngle = maxSteerAngle;

    }
    public void SetCarIn(bool carIn)
    {
        if (carInMirror)
        {
            carInMirror.SetActive(carIn);
        }
    }

    /// <summary>
    /// Subscribes to pause events (GameOver and BackToMainMenu remove the handler), clears the
    /// crash flag and releases the rigidbody. On a revive the leg start point is kept, so mileage
    /// continues from before the crash; otherwise the leg starts at the current position.
    /// </summary>
    public void StartGame(bool revive)
    {
        //启动游戏  
        enabled = true;

        gameManager.OnPauseGame += GamePaused;

        isCrashed = false;

        rigidbodyPause.ResetValues(true);

        carInputController.enabled = true;

        //LevelTextGameManager,游戏的关卡管理类
        //当处于关卡模式时行走模式停止,走关卡模式的fixedupdate()
        //当处于无限模式时关卡模式停止,走本类的fixedupdate()
        if (FindObjectOfType<LevelTextGameManager>())
        {
            enabled = false;
        }
        if(revive == true)
        {
            return;
        }
        m_CarStartPosition = transform.position;
    }
    //重置游戏参数  
    public void ResetValues(bool fromRevive)
    {
        // Refills life to 50. A revive keeps the car where it is and starts the grace window at
        // Time.time; a full reset returns to the pose saved in Init and sets reviveTime to -1, so
        // WithinReviveGracePeriod reports false.
        rigidbodyPause.ResetValues(false);
        LifeValue = 50;
        // Reset input settings  
        carInputController.ResetValue();

        // Set to start position  
        if (!fromRevive)
        {
            transform.position = startPosition;
            transform.rotation = startRotation;
            reviveTime = -1;
        }
        else
        {
            reviveTime = Time.time;
        }
        carPlayerParticlesController.ResetValue();
    }
    /// <summary>
    /// Does nothing until Init has set the generator. Steering is adapted every frame, but mileage,
    /// road lookup and navigation only run while the game manager reports the game as active.
    /// </summary>
    void Update()
    {
        if (infiniteObjectGenerator)
        {
            //使用自定义InfiniteObjectGenerator加载游戏内容  
            infiniteObjectGenerator.UpdatePlayerPositionAndDirection();//使路障游戏物体随着玩家位置改变而实时变化  
        }
        else
        {
            return;
        }
        CalculateSteerAngle();
        if (!gameManager.IsGameActive())
        {
            return;
        }
        float distance = CalculateCarMoveDistance();
        // Mileage is the sum of straight-line distances per leg, not the path driven; see
        // CalculateCarMoveDistance.
        gameManager.levelDataManager.allMileage = distance;
        //绘制射线查看射线内是否存在和道路（platform）碰撞  
        //射线的起始点为汽车上部  
        //射线的方向为汽车的下方  
        RaycastHit hit;
        // Ray starts one unit above the car along its own up axis and points down that axis,
        // unlike getCurrentUnderPlatform which uses world down; it has infinite length and sees
        // only the Platform layer.
        if (Physics.Raycast(transform.position + transform.up, -transform.up, out hit, float.PositiveInfinity, platformLayer))
        {
            PlatformObject po = hit.transform.GetComponent<PlatformObject>();

            if (po != null)
            {
                if (po.straight)
                {
                    // Wrong-way check runs only on straight pieces without turns: more than 90
                    // degrees between the car's forward and the piece's forward counts as facing
                    // against the road.
                    if (!po.leftTurn && !po.rightTurn)
                    {
                        Vector3 hitForward = po.transform.forward;
                        Vector3 forward = transform.forward;
                        float angle = Vector3.Angle(hitForward, forward);
                        if (Mathf.Abs(angle) > 90)
                        {
                            if (!isOpposite)
                            {
                                isOpposite = true;
                                // Only the first frame of a wrong-way stretch records the
                                // position, so a later reset returns to where the car turned
                                // around.
                                oppositePosition = transform.position;
                            }
                        }
                        else
                        {
                            if (isOpposite)
                            {
                                isOpposite = false;
                                angleTime = 0;
                            }
                        }
                        if (isOpposite)
                        {
                            // angleTime grows only on frames that reach this branch. Example:
                            // after 7 s facing the wrong way the car is moved to oppositePosition
                            // and aligned with the piece; the next frame sees angle 0, clears
                            // isOpposite and resets the timer.
                            angleTime += Time.deltaTime;
                            if (angleTime >= angleTimeRate)
                            {
                                transform.position = oppositePosition;
                                transform.rotation = po.transform.rotation;
                            }
                        }
                    }
                }
            }


            //如果射线与道路或者射线与汽车上的道路碰撞器碰撞  
            //并且之前的射线没有击中的物体不包括该射线击中的物体
            //这段程序执行的操作:获取玩家当前驾驶汽车的下部的道路,其作用是用来获取当前道路的信息  
            if (prevHitHashCode != hit.GetHashCode())
            {
                //设定标识,获取最新击中的物体  
                prevHitHashCode = hit.GetHashCode();

                //射线击中的物体就是当前所驾驶的车辆所处于的道路  
                if ((po = hit.transform.GetComponent<PlatformObject>()) != null ||
                    (po = hit.transform.parent.GetComponent<PlatformObject>()) != null)
                {
                    //最新获得的击中道路物体不等于之前的道路物体时,从新给道路物体赋值  
                    if (po != platformObject)
                    {
                        // The lookup tries the hit object first and then its parent, so a collider
                        // on a child of a road piece still resolves to that piece.
                        platformObject = po;
                    }
                }

            }
            // Task mode drives both crossroad navigation and guideboards, endless mode only
            // guideboards, and other modes neither.
            if (GameData.Instance().gameModeController.CarGameModeType == GameModeType.TaskMode)
            {
                GetCrossroads(platformObject);
                GetCurrentRoadType(platformObject);
            }
            else if (GameData.Instance().gameModeController.CarGameModeType == GameModeType.EndlessMode)
            {
                GetCurrentRoadType(platformObject);
            }
        }
    }
    /// <summary>
    /// Places the car at the trigger's x and z but keeps its own height, takes the trigger's
    /// rotation, then runs a revive reset: life back to 50 and a new grace window.
    /// </summary>
    internal void ReverseCarRotation(Vector3 triggerPosition, Quaternion triggerRotation)
    {
        transform.rotation = triggerRotation;
        transform.position = new Vector3(triggerPosition.x, transform.position.y, triggerPosition.z);
        ResetValues(true);
    }

    /// <summary>
    /// Looks for a child named LuPai first under the piece's parent, then under the piece itself. A
    /// parent board farther than 200 units hides the board and ends the check; nearer, it is shown
    /// whatever the direction. The piece's own board is shown only within 200 units and ahead of
    /// the car (non-negative dot with forward), so a board just passed is hidden. When a near
    /// parent board and an own board both exist, the second check decides the final state.
    /// </summary>
    public void GetCurrentRoadType(PlatformObject platformObject)
    {
        guideboard = platformObject.transform.parent.Find("LuPai");
        if (guideboard)
        {
            float distance = Vector3.Distance(guideboard.position, transform.position);
            if (distance > 200)
            {
                GameUIManager.instance.HideGuideboard();
                return;
            }
            else
            {
                GameUIManager.instance.ShowGuideboard(guideboard.GetComponent<GuideManager>());
            }
        }

        guideboard = platformObject.transform.Find("LuPai");
        if (guideboard)
        {
            float distance = Vector3.Distance(guideboard.position, transform.position);
            if (distance > 200)
            {
                GameUIManager.instance.HideGuideboard();
            }
            else
            {
                Vector3 dir = guideboard.position - transform.position;
                float dot = Vector3.Dot(transform.forward, dir);
                if (dot < 0)
                {
                    GameUIManager.instance.HideGuideboard();
                }
                else
                {
                    GameUIManager.instance.ShowGuideboard(guideboard.GetComponent<GuideManager>());
                }
            }

        }
    }

    /// <summary>
    /// Last guideboard transform found by GetCurrentRoadType.
    /// </summary>
    Transform guideboard;
    /// <summary>
    /// Latch so OnStraightHaveTrafficLight fires once per approach to a crossroad; cleared when out
    /// of range or when no crossroad is found.
    /// </summary>
    bool isShowTrafficLightWarning;
    PlatformObject tempPlatformObject;
    /// <summary>
    /// Finds the turning piece that owns the current road and measures to its RoadCrossing turn
    /// point. Behind the car it hides navigation without clearing the latch. Between 10 and 350
    /// units it warns the game manager once and updates navigation with the distance; elsewhere it
    /// clears the latch and hides. Example: approaching from 400, at 340 the warning fires and the
    /// distance shows, at 8 navigation hides and the latch is cleared for the next crossing.
    /// </summary>
    public void GetCrossroads(PlatformObject platformObject)
    {

        PlatformObject crossRoad = GetCrossroad(platformObject);
        if (crossRoad)
        {
            RoadCrossing junction = crossRoad.gameObject.GetComponent<RoadCrossing>();
            if (junction)
            {
                float distance = Vector3.Distance(junction.GetTurnPointTransform().transform.position, transform.position);
                Vector3 dir = junction.GetTurnPointTransform().transform.position - transform.position;
                float dot = Vector3.Dot(transform.forward, dir);
                if (dot < 0)
                {
                    GameUIManager.instance.HideNavigation();
                    return;
                }
                if (distance <= 350 && distance >= 10)
                {
                    if (!isShowTrafficLightWarning)
                    {
                        isShowTrafficLightWarning = true;
                        gameManager.OnStraightHaveTrafficLight(crossRoad);
                    }
                    if (junction)
                    {
                        GameUIManager.instance.ShowNavigation(junction, distance);
                    }
                }
                else
                {
                    isShowTrafficLightWarning = false;
                    GameUIManager.instance.HideNavigation();
                }
            }
        }
        else
        {
            isShowTrafficLightWarning = false;
            GameUIManager.instance.HideNavigation();
        }



    }
    /// <summary>
    /// Climbs transform parents from the given piece until one whose PlatformObject has leftTurn or
    /// rightTurn, and returns that piece; returns null when the chain reaches the root or a parent
    /// without a PlatformObject. Straight pieces nested under a crossroad therefore resolve to it.
    /// </summary>
    public PlatformObject GetCrossroad(PlatformObject platformObject)
    {
        PlatformObject mCurrentMPO = platformObject;
        bool isCrossroad = false;
        do
        {
            isCrossroad = mCurrentMPO.leftTurn || mCurrentMPO.rightTurn;
            if (!isCrossroad)
            {
                Transform tra = mCurrentMPO.transform.parent;
                if (tra)
                {
                    mCurrentMPO = tra.GetComponent<PlatformObject>();
                }
                else
                {
                    mCurrentMPO = null;
                }
            }
            else
            {
                break;
            }
        }
        while (mCurrentMPO != null);
        return mCurrentMPO;
    }
    /// <summary>
    /// Steering lock ranges from 30 degrees at low speed down to 10; below minspeed, measured after
    /// the 3.6 factor, full lock applies.
    /// </summary>
    float maxSteerAngle = 30;
    float minSteerAngle = 10;
    float minspeed = 5;
    /// <summary>
    /// Speed is multiplied by 3.6, the factor from metres per second to kilometres per hour, then
    /// interpolated linearly between minspeed and 60. Example: 32.5 gives (32.5 - 5) / 55 = 0.5, so
    /// 30 - 20 × 0.5 = 20 degrees; 60 and above stays at 10.
    /// </summary>
    void CalculateSteerAngle()
    {
        if (vehicleControllerV3)
        {
            float speed = vehicleControllerV3.speed * 3.6f;
            if (speed < minspeed)
            {
                vehicleControllerV3.steerAngle = maxSteerAngle;
            }
            else
            {
                float speedFraction = (speed - minspeed) / (60 - minspeed);
                speedFraction = Mathf.Clamp01(speedFraction);
                vehicleControllerV3.steerAngle = maxSteerAngle - (maxSteerAngle - minSteerAngle) * speedFraction;
            }
        }

    }

    public void UpdateForwardVector(Vector3 forward)
    {
    }
    //持续计算汽车从上次生成道路到玩家放置障碍砖这一过程车辆行驶的总距离  
    float CalculateCarMoveDistance()
    {
        // Straight-line distance from the leg start plus finished legs, so a curve within a leg
        // counts as its chord; Turn closes a leg. Example: 120 before a turn and 30 since gives
        // 150.
        currentRoadDistance = Vector3.Distance(transform.position, m_CarStartPosition);

        return currentRoadDistance + allDistance;
    }

    public void CoinCollected(bool primaryCoin)
    {
    }

    //判断是否仍处于复活保护期  
    public bool WithinReviveGracePeriod()
    {
        // True only while a revive is active and fewer than reviveGracePeriod seconds have passed;
        // a revive at 10 s protects until 13 s with the default 3.
        return reviveTime != -1 && Time.time < reviveTime + reviveGracePeriod;
    }



    /// <summary>
    /// 直接和砖的触发器所在位置的碰撞，暂停刚体
    /// </summary>
    /// <param name="obstacle">Obstacle.</param>
    /// <param name="position">Position.</param>
    public void ObstacleCollision(Transform obstacle, Vector3 position)
    {
        // Ignored while the script is disabled (paused, game over, level mode) or after a crash;
        // otherwise it only freezes the rigidbody and leaves life untouched.
        if (!enabled)
        {
            return;
        }
        if (isCrashed)
        {
            return;
        }
        rigidbodyPause.Pause = true;
    }

    /// <summary>
    /// 碰撞扣除生命值
    /// </summary>
    /// <param name="v"></param>
    public void ObstacleCollision(float v)
    {
        // Same guards as the overload above. A hit counts only if more than timeRate seconds have
        // passed since the last counted one, and only counted hits restart that timer. Example:
        // life 50 and v 12 leave 38, shown as 0.76; at or below 0 the car is frozen, input is
        // turned off and the crash path ends the game.
        if (!enabled)
        {
            return;
        }
        if (isCrashed)
        {
            return;
        }
        if (Time.time - lastHitTime > timeRate)
        {
            cameraController.Shake();
            LifeValue -= v;
            CrashUIManager.instance.ShowCrashImg();
            carInputController.ResetValue();
            if (LifeValue <= 0)
            {
                DisableSamething();
                OnCarCrash();
            }
            lastHitTime = Time.time;
        }
    }
    /// <summary>
    /// 死亡之后禁止一切操作
    /// </summary>
    void DisableSamething()
    {
        // Freezes the body and turns off input; OnCarCrash is called right after.
        rigidbodyPause.Pause = true;
        carInputController.enabled = false;

    }

    //处理汽车的死亡，汽车设定为死亡，禁止一切操作。游戏结束  
    public void OnCarCrash()
    {
        // isCrashed makes both ObstacleCollision overloads ignore later hits until StartGame
        // clears it.
        isCrashed = true;
        OverGame();
    }

    public void OverGame()
    {
        // Disabling stops Update; the game manager is told the cause was an obstacle.
        enabled = false;
        rigidbodyPause.Pause = true;

        //汽车死亡，游戏结束  
        CarGameManager.instance.GameOver(CarGameOverType.Obstacle, true);
    }
    //处理游戏结束以及汽车从死亡状态复活停止运动  
    public void GameOver(CarGameOverType gameOverType)
    {
        // Turn of current powerup  
        ActivatePowerUp(powerUpManager.GetActivePowerUp(), false);
        // Pairs with the subscription made in StartGame.
        gameManager.OnPauseGame -= GamePaused;

        // Disable the script  
        enabled = false;
        rigidbodyPause.Pause = true;
    }
    public void BackToMainMenu()
    {
        // Stop listening to pause events  
        gameManager.OnPauseGame -= GamePaused;

        // Disable the script  
        enabled = false;
    }
    public void ActivatePowerUp(PowerUpTypes powerUpType, bool activate)
    {
    }


    /// <summary>
    /// Handler for the manager's pause event: pausing disables Update and freezes the body,
    /// resuming restores both.
    /// </summary>
    void GamePaused(bool paused)
    {
        ParticleSystem ps = null;
        PowerUpTypes powerUpType = powerUpManager.GetActivePowerUp();

        if (powerUpType != PowerUpTypes.None)
        {
            ps = powerUpParticleSystem[(int)powerUpType];
        }
        // Disable the script  
        enabled = !paused;
        rigidbodyPause.Pause = paused;


    }

    /// <summary>
    /// Refreshes the piece under the car with the same ray as Update, then asks the generator to
    /// spawn along the piece's right axis, negated for a left turn, passing whether the piece has
    /// zero curve length. It then closes the current mileage leg at the car's position and returns
    /// true.
    /// </summary>
    public bool Turn(bool rightTurn)
    {
        // Check if we are switching roads  
        bool waitingForFirstTurn = true;

        RaycastHit hit;
        if (Physics.Raycast(transform.position + transform.up, -transform.up, out hit, float.PositiveInfinity, platformLayer))
        {
            PlatformObject po = null;
            if ((po = hit.transform.GetComponent<PlatformObject>()) != null ||
               (po = hit.transform.parent.GetComponent<PlatformObject>()) != null)
            {
                //最新获得的击中道路物体不等于之前的道路物体时,从新给道路物体赋值  
                if (po != platformObject)
                {
                    platformObject = po;
                }
            }
        }

        // Change direction  
        Vector3 platformRight = platformObject.GetTransform().right * (rightTurn ? 1.0f : -1.0f);
        // Spawn next platform  
        bool didTurn = infiniteObjectGenerator.UpdateSpawnDirection(platformRight,
            platformObject.curveLength == 0.0f, rightTurn, waitingForFirstTurn, out turnOffset);

        // Move draft current distance to all distance as we are going to change  
        // course  
        allDistance += Vector3.Distance(m_CarStartPosition, transform.position);
        // Must come after the addition above, or the finished leg would be measured as zero.
        m_CarStartPosition = transform.position;

        return true;
    }


    /// <summary>
    /// Resets the rigidbody pause helper before teleporting; unlike ReverseCarRotation it leaves
    /// life and the grace window untouched.
    /// </summary>
    public void TriggedResetPositionTrigger(Vector3 po,Quaternion ro)
    {
        rigidbodyPause.ResetValues(false);
        transform.position = po;
        transform.rotation = ro;
    }

    /// <summary>
    /// Left or right triggers clear the generator's straightTri flag and turn; NoneTurn only sets
    /// the flag; other values do nothing.
    /// </summary>
    public void TriggedRoadTrigger(TurnDirection td)
    {
        if (td == TurnDirection.TurnLeft)
        {
            infiniteObjectGenerator.straightTri = false;
            Turn(false);
        }
        else if (td == TurnDirection.TurnRight)
        {
            infiniteObjectGenerator.straightTri = false;
            Turn(true);
        }
        else if (td == TurnDirection.NoneTurn)
        {
            infiniteObjectGenerator.straightTri = true;
        }
    }

    /// <summary>
    /// Impact speed is used directly as damage: a hit at relative speed 20 costs 20 of 50 life if
    /// the cooldown allows, while the shower effect plays either way.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        float impactSpeed = collision.relativeVelocity.magnitude;
        ObstacleCollision(impactSpeed);
        carPlayerParticlesController.On_CollisionEnter(collision);
    }
    void OnCollisionStay(Collision collision)
    {
        carPlayerParticlesController.On_CollisionStay(collision);
    }
    void OnCollisionExit(Collision collision)
    {
        carPlayerParticlesController.On_CollisionExit();
    }

    //检测到当前汽车正行驶的道路  
    public PlatformObject getCurrentUnderPlatform()
    {
        // Unlike Update, this ray follows world down, is limited to 10 units and checks only the
        // hit object, not its parent; the result is null when nothing is hit. The debug ray is
        // drawn only in the editor.
        PlatformObject pmo = null;

        Debug.DrawRay(transform.position + transform.up, Vector3.down * 10, Color.red);

        RaycastHit hit;
        if (Physics.Raycast(transform.position + transform.up, Vector3.down, out hit, 10, platformLayer))
        {
            pmo = hit.transform.GetComponent<PlatformObject>();
        }

        return pmo;
    }
  
}
