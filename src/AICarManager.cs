/*
 * Spawns, drives and recycles AI traffic cars around the player on an endless road, together with
 * the scene components that steer them and the player. Each frame AICarManager walks up from the
 * platform under the player, and at container points inside a distance band it has RoadPlatform
 * copy a random AICarContainer layout and fill each create point with a car. Car types are drawn
 * from a shuffle bag and fetched from per-type pools. Cars are returned to the pools when they
 * fall behind, drop off the road, stay stuck after a collision, or sit near the player on
 * continue. The other classes hold waypoint roads, crossings and their turn triggers, reset
 * triggers, car colour, screen orientation, desert floor tiling and an FPS readout.
 */
using DG.Tweening;
using InfiniteRunner;
using InfiniteRunner.InfiniteGenerator;
using InfiniteRunner.InfiniteObjects;
using InfiniteRunner.Player;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AI车管理
/// </summary>
public class AICarManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; RoadPlatform reaches the manager through this static to draw car types and
    /// take cars from the pools.
    /// </summary>
    public static AICarManager instance;    
    /// <summary>
    /// One prefab per car type; the position in this array is the type index used by objectsPool,
    /// the shuffle bag and ObjectFromPool.
    /// </summary>
    public AICarController[] aiCarObjects;
    //已经加载的汽车
    public List<AICarController> runningAICar;
    //AI汽车容器
    public AICarContainer[] m_AICarContainers;
    //创建AI车离相机的距离
    public float createAICardistance;            
    //远平面距离
    private float farClipPlane;
    /// <summary>
    /// Set by other code; Update uses it for a single frame to clear cars close to the player, then
    /// resets it at the end of that frame.
    /// </summary>
    [HideInInspector]
    public bool isContinue;
    //对象池
    private List<List<AICarController>> objectsPool;

    /// <summary>
    /// Cached in Init; Update reads the player's position and the platform under it through this
    /// reference.
    /// </summary>
    private CarPlayerController m_carPlayerController;
    private CameraController m_CameraController;
    //玩家信息
    private Transform playerTransform;
    //上一次创建的AI汽车下标
    private int lastIndex;
    //当前路面
    public PlatformObject platformObj;
    //当aicar移动的距离
    public float startMoveSquaredDistance = 500f;
    //AI车最大数量
    public int m_MaxAICarCount = 10;
    //z轴被这些车超过之后，隐藏这些车
    public float removeAICarDistance = -100;
    /// <summary>
    /// 碰撞之后 5秒不知道该车的位置移除
    /// </summary>
    public float removeCollisionStayTime = 5;
    /// <summary>
    /// 在继续游戏的时候，该距离移除
    /// </summary>
    public float removeAICarDistance_continue = 5;
    /// <summary>
    /// 随机数池  权重池
    /// </summary>
    private ArrayList indexArray = new ArrayList();

    /// <summary>
    /// Publishes the singleton before any Start runs, so RoadPlatform.Start can already read it.
    /// </summary>
    void Awake()
    {
        instance = this;
        // Disabled at wake, so Start (and with it Init) and Update wait until other code enables
        // the component; Init must run first because Update and ObjectFromPool use the pools and
        // player references it sets.
        this.enabled = false;
    }

    void Start()
    {
        Init();
    }
    /// <summary>
    /// Subscribing on enable and unsubscribing on disable keeps one handler registered for each
    /// enabled period.
    /// </summary>
    private void OnEnable()
    {
        CarGameManager.instance.OnPauseGame += OnGamePause;
    }
    private void OnDisable()
    {
        CarGameManager.instance.OnPauseGame -= OnGamePause;
    }
    public void Init()
    {
        m_carPlayerController = CarPlayerController.instance;
        m_CameraController = CameraController.instance;
        Camera cam = m_CameraController.transform.GetComponent<Camera>();
        farClipPlane = cam.farClipPlane;
        // Overwrites any inspector value: with a far plane of 500, cars spawn at points between
        // 480 (farClipPlane minus 20) and 510 units from the player.
        createAICardistance = farClipPlane + 10;

        playerTransform = m_carPlayerController.transform;
        //初始化对象池
        objectsPool = new List<List<AICarController>>();
        // One empty list per prefab, so objectsPool[i] only ever holds inactive cars of type
        // aiCarObjects[i].
        for (int i = 0; i < aiCarObjects.Length; i++)
        {
            objectsPool.Add(new List<AICarController>());
        }
    }
    /// <summary>
    /// 获取要创建的AICar下标
    /// </summary>
    /// <returns></returns>
    public int GetCreateCarIndex()
    {
        int index = 0;
        // The pool is refilled only when exhausted, then the type used last is removed, so the
        // same type never appears twice in a row across a refill; a single type stays in the pool.
        if (indexArray.Count <= 0)
        {
            for (int i = 0; i < aiCarObjects.Length; i++)
            {
                indexArray.Add(i);
            }
            //删除上一次使用的AI车类型,保证数量足够随机
            if (indexArray.Count > 1)
            {
                indexArray.Remove(lastIndex);
            }
        }
        index = getRandomIndex();
        lastIndex = index;
        return index;
    }
    /// <summary>
    /// 通过随机数池获取随机元素
    /// </summary>
    /// <returns></returns>
    private int getRandomIndex()
    {
        // Random.Range with int bounds excludes the maximum, so this is always a valid bag slot.
        // Example with three types: the bag 0,1,2 yields 2, then 0, then 1; lastIndex is then 1,
        // the refill leaves 0 and 2, and the next pick is one of those.
        int randomIndex = Random.Range(0, indexArray.Count);
        int carTypeIndex = (int)indexArray[randomIndex];
        indexArray.Remove(carTypeIndex);
        return carTypeIndex;
    }
    /// <summary>
    /// 从对象池中获取
    /// </summary>
    /// <param name="_localIndex"></param>
    /// <param name="_position"></param>
    /// <param name="_rotation"></param>
    /// <returns></returns>
    public AICarController ObjectFromPool(int _localIndex, Vector3 _position, Quaternion _rotation)
    {

        // An out-of-range type logs an error and returns null without adding anything to
        // runningAICar.
        if (_localIndex < 0 || _localIndex >= aiCarObjects.Length)
        {
            Debug.LogError("索引越界~请仔细查看一下传入的索引");
            return null;
        }
        AICarController aiCarController = null;
        List<AICarController> objPool = objectsPool[_localIndex];
        if (objPool.Count > 0)
        {
            // The first pooled instance is moved and rotated before SetActive(true), then taken
            // out of the pool list.
            aiCarController = objPool[0];
            aiCarController.transform.position = _position;
            aiCarController.transform.rotation = _rotation;
            aiCarController.gameObject.SetActive(true);
            objPool.RemoveAt(0);
        }
        else
        {
            // With an empty pool a fresh copy is made; it joins the pool only once ObjectAddToPool
            // hands it back.
            GameObject tempObj = Instantiate(aiCarObjects[_localIndex].gameObject, _position, _rotation);
            aiCarController = tempObj.GetComponent<AICarController>();
        }
        // Every car handed out is tracked here; Update scans this list to recycle or drive each
        // car, and its count is what m_MaxAICarCount limits.
        runningAICar.Add(aiCarController);
        return aiCarController;
    }


    // Update is called once per frame
    void Update()
    {
        //Container位置补充
        platformObj = m_carPlayerController.getCurrentUnderPlatform();
        // Starts at the platform under the player and climbs to parent objects that carry a
        // PlatformObject, so container points on every enclosing platform are checked; the loop
        // ends when a parent has no PlatformObject.
        do
        {
            if (platformObj == null)
            {
                break;
            }
            RoadPlatform roadPlatform = platformObj.GetComponent<RoadPlatform>();
            if (roadPlatform != null)
            {
                // Only a placeholder; it is reassigned for every container point before it is
                // used.
                float distance = 10000f;
                if (roadPlatform.m_CurrentContainerPointManager)
                {
                    for (int i = 0; i < roadPlatform.m_CurrentContainerPointManager.containerPoints.Length; i++)
                    {
                        ContainerPoint containerPoint = roadPlatform.m_CurrentContainerPointManager.containerPoints[i];
                        distance = Vector3.Distance(m_carPlayerController.transform.position, containerPoint.transform.position);
                        // A point spawns only inside the distance band, while fewer than
                        // m_MaxAICarCount cars run, and when it has neither been loaded nor is
                        // occupied by a car or the player.
                        if (distance < createAICardistance && distance > farClipPlane - 20f && runningAICar.Count < m_MaxAICarCount && !containerPoint.IsLoadedCar && !containerPoint.HaveCar)
                        {
                            //在containerPoint创建container ,随机创建container
                            //修改的时候 统一修改一次，所以 这块要根据时间
                            int tempIndex = Random.Range(0, m_AICarContainers.Length);
                            AICarContainer container = m_AICarContainers[tempIndex];
                            roadPlatform.LoadAICars(container, containerPoint);
                            containerPoint.IsLoadedCar = true;
                        }
                        //玩家在11点，否则会在10点每个两秒左右创建
                        if (distance < farClipPlane - 20f)
                        {
                            // Points already nearer than farClipPlane minus 20 are flagged as
                            // loaded, so a point first seen inside that range never spawns later,
                            // even once it has moved into the band.
                            containerPoint.IsLoadedCar = true;
                        }
                    }
                }
                if (roadPlatform.m_NIContainerPointManager)
                {
                    for (int i = 0; i < roadPlatform.m_NIContainerPointManager.containerPoints.Length; i++)
                    {
                        ContainerPoint containerPoint = roadPlatform.m_NIContainerPointManager.containerPoints[i];
                        distance = Vector3.Distance(m_carPlayerController.transform.position, containerPoint.transform.position);
                        // NI points use the same band and flags, but this loop applies no
                        // running-car limit and does not flag near points.
                        if (distance < createAICardistance && distance > farClipPlane - 20f && !containerPoint.IsLoadedCar && !containerPoint.HaveCar)
                        {
                            //在containerPoint创建container ,随机创建container
                            //修改的时候 统一修改一次，所以 这块要根据时间
                            int tempIndex = Random.Range(0, m_AICarContainers.Length);
                            AICarContainer container = m_AICarContainers[tempIndex];
                            roadPlatform.LoadNIAICars(container, containerPoint);
                            containerPoint.IsLoadedCar = true;
                        }
                    }
                }
            }
            platformObj = platformObj.transform.parent.GetComponent<PlatformObject>();
        } while (platformObj != null);

        // Read again because the climb above leaves platformObj null or at the last platform
        // tested; recycling measures in the space of the platform under the player.
        platformObj = m_carPlayerController.getCurrentUnderPlatform();
        if (platformObj == null)
        {
            return;
        }


        //AICar位置补充
        for (int i = runningAICar.Count - 1; i >= 0; i--)
        {
            // The loop runs from the end because ObjectAddToPool removes the car from
            // runningAICar, which in a forward loop would skip the next car.
            AICarController aiCarController = runningAICar[i];
            //获取
            Vector3 localPoint_ai = platformObj.transform.InverseTransformPoint(aiCarController.transform.position);
            Vector3 localPoint_pi = platformObj.transform.InverseTransformPoint(m_carPlayerController.transform.position);
            //Distance (aicar  -  player)
            float Z_distanceSigned = (localPoint_ai - localPoint_pi).z;
            if (Z_distanceSigned < removeAICarDistance)
            {
                //回收
                ObjectAddToPool(aiCarController);
                continue;
            }
            //掉出路面
            if (aiCarController.transform.position.y < -2)
            {
                //回收
                ObjectAddToPool(aiCarController);
                continue;
            }
            //碰撞停留时间大于5秒 && 速度小于0.1
            if (aiCarController.collisionStayTime > removeCollisionStayTime && Mathf.Abs(aiCarController.GetSpeed()) < 0.1f)
            {
                //回收
                ObjectAddToPool(aiCarController);
                continue;
            }

            // On the frame after a continue, any car within removeAICarDistance_continue of the
            // player, measured in platform space, is pooled so the resumed player does not start
            // inside traffic.
            if (isContinue)
            {
                //两辆车的位置 < 5 回收
                if (Vector3.Distance(localPoint_ai, localPoint_pi) < removeAICarDistance_continue)
                {
                    ObjectAddToPool(aiCarController);
                    continue;
                }
            }

            //根据距离判断是否需要开车
            //游戏不是暂停 && 游戏是活跃的
            if (!CarGameManager.instance.IsGamePaused() && CarGameManager.instance.IsGameActive())
            {
                // A squared distance avoids a square root; with startMoveSquaredDistance at 500
                // the switch happens at about 22.4 units. Start and stop use the same threshold,
                // so a car exactly at it keeps its current state.
                float sqrDistance = Vector3.SqrMagnitude(aiCarController.transform.position - playerTransform.position);

                if (aiCarController.Driving)
                {
                    //已经开车
                    //1.现在的距离大于设定的距离 停止开车
                    if (sqrDistance > startMoveSquaredDistance)
                    {
                        aiCarController.Driving = false;
                    }
                }
                else
                {
                    //没有开车
                    //2.现在的距离小于设定的距离 开始开车
                    if (sqrDistance < startMoveSquaredDistance)
                    {
                        aiCarController.Driving = true;
                    }
                }
            }
            //游戏暂停，停止开车
            else
            {
                // While the game is paused or not active every running car is stopped; the branch
                // above restarts nearby cars once play is active again.
                if (aiCarController.Driving)
                {
                    aiCarController.Driving = false;
                }
            }


        }
        // Cleared after the recycling pass, so the continue check runs for only one Update.
        isContinue = false;
    }
    /// <summary>
    /// 对象放入对象池
    /// </summary>
    /// <param name="_aiCarController"></param>
    void ObjectAddToPool(AICarController _aiCarController)
    {
        // GetLocalIndex picks the type list that receives the car, so it must be a valid
        // aiCarObjects index; the car is deactivated and stops being tracked.
        int localIndex = _aiCarController.GetLocalIndex();
        objectsPool[localIndex].Add(_aiCarController);
        _aiCarController.gameObject.SetActive(false);
        runningAICar.Remove(_aiCarController);
    }
    /// <summary>
    /// 重置
    /// </summary>
    public void Reset()
    {
        // Pools element 0 again and again; ObjectAddToPool removes that element each time, so the
        // list shrinks to empty and the loop ends.
        while (runningAICar.Count > 0)
        {
            AICarController aICarController = runningAICar[0].GetComponent<AICarController>();
            ObjectAddToPool(aICarController);
        }
    }

    /// <summary>
    /// 游戏暂停
    /// </summary>
    /// <param name="pause"></param>
    public void OnGamePause(bool pause)
    {
        // Pausing turns VehicleAudio off on the running cars and resuming turns it back on.
        for (int i = 0; i < runningAICar.Count; i++)
        {
            // The GetComponent result is used directly, so each running car needs an
            // EVP.VehicleAudio component.
            EVP.VehicleAudio audio = runningAICar[i].GetComponent<EVP.VehicleAudio>();
            audio.enabled = !pause;
        }
    }
}


/// <summary>
/// AI车的Container位置点
///   位置随机
/// </summary>
public class ContainerPoint : MonoBehaviour
{
    /// <summary>
    /// Backing fields for HaveCar and IsLoadedCar, which AICarManager reads before it spawns at
    /// this point.
    /// </summary>
    public bool m_haveCar;
    public bool isLoadedCar;
    //固定的孩子车怎么办
    public AICarWayPoint[] aiCarWayPoints;

    /// <summary>
    /// 触发的车辆或者Player的物体InstanceID容器
    /// </summary>
    private List<string> triggedColliders = new List<string>();

    //视野内已经加载背景 IsLoadedCar
    public bool IsLoadedCar
    {
        get
        {
            return isLoadedCar;
        }
        set
        {
            isLoadedCar = value;
        }
    }
    public bool HaveCar
    {
        get
        {
            return m_haveCar;
        }
        set
        {
            m_haveCar = value;
        }
    }
    //AICar 进来了 HaveCar = true 否则  HaveCar = false
    private void OnTriggerEnter(Collider other)
    {
        //汽车或者主角
        if (other.gameObject.layer == LayerMask.NameToLayer("AICar") || other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            // Instance IDs are stored as strings; a collider that enters twice adds two entries
            // and needs two exits before the point counts as empty.
            triggedColliders.Add(other.GetInstanceID().ToString());
            UpdateCurrentState();
        }
    }
    /// <summary>
    /// 每次更新相应的状态
    /// </summary>
    private void UpdateCurrentState()
    {
        int count = triggedColliders.Count;
        if (count > 0)
        {
            // Entering also sets isLoadedCar, so a point a car or the player has touched will not
            // spawn again until Reset.
            m_haveCar = true;
            isLoadedCar = true;
        }
        else if (count <= 0)
        {
            // Only occupancy is cleared when the last collider leaves; the loaded flag stays set.
            m_haveCar = false;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        //AiCar 解除相应容器的m_haveCar == true
        if (other.gameObject.layer == LayerMask.NameToLayer("AICar") || other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            string instanceId = other.GetInstanceID().ToString();
            // Exits from colliders that were never recorded, such as ones already inside when
            // Reset swapped the list, change nothing.
            if (triggedColliders.Exists(x => x == instanceId))
            {
                triggedColliders.Remove(instanceId);
                UpdateCurrentState();
            }
        }
    }
    /// <summary>
    /// Called through ContainerPointManager when the owning RoadPlatform is enabled, so a reused
    /// platform can spawn at this point again.
    /// </summary>
    public void Reset()
    {
        m_haveCar = false;
        isLoadedCar = false;
        //从新获得一个新的引用
        triggedColliders = new List<string>();
    }

}
/// <summary>
/// 容器点管理器
/// </summary>
public class ContainerPointManager : MonoBehaviour
{
    public AICarWayPointManager m_aicarWaypintManager;
    public ContainerPoint[] containerPoints;
    public void Reset()
    {
        // Resets every point in this manager, clearing both flags and the recorded colliders.
        for (int i = 0; i < containerPoints.Length; i++)
        {
            containerPoints[i].Reset();
        }
    }
}
/// <summary>
/// AI小车的道路
/// </summary>
public class AICarRoad : MonoBehaviour
{
    //预设我定义好的路径保证有序 
    public AICarWayPoint[] aicarWaypoints;
    // Use this for initialization
    void Start()
    {
        // Without a preset list, the children in hierarchy order become the road's order, so each
        // child needs an AICarWayPoint.
        if (aicarWaypoints == null || aicarWaypoints.Length == 0)
        {
            //如果没有预设waypoints,就去当前车道孩子节点，且都有aicarWaypoint
            int childCount = transform.childCount;
            aicarWaypoints = new AICarWayPoint[transform.childCount];
            for (int i = 0; i < childCount; i++)
            {
                aicarWaypoints[i] = transform.GetChild(i).GetComponent<AICarWayPoint>();
            }
        }
        foreach (var _waypoint in aicarWaypoints)
        {
            // Gives every waypoint a back-reference to this road, so getCurrentRoadNextPoint can
            // walk along it.
            _waypoint.rootRoad = this;
        }
    }
    /// <summary>
    /// 获取该道路上的当前路点的下一个路点
    /// </summary>
    /// <param name="current"></param>
    /// <returns></returns>
    public AICarWayPoint getNextWaypoint(AICarWayPoint current)
    {
        // A waypoint at index 2 of five gives index 3; the last one gives null. A waypoint not in
        // the array gives -1, so the first waypoint is returned.
        int currentIndex = System.Array.IndexOf(aicarWaypoints, current);
        int nextIndex = currentIndex + 1;
        if (nextIndex <= aicarWaypoints.Length - 1)
        {
            return aicarWaypoints[nextIndex];
        }
        else
        {
            return null;
        }
    }
}
/// <summary>
/// 路点
/// </summary>
public class AICarWayPoint : MonoBehaviour
{
    public AICarRoad rootRoad;
    // Use this for initialization
    void Start()
    {
        // The road is read from the parent object, so a waypoint has to sit directly under its
        // AICarRoad.
        rootRoad = transform.parent.GetComponent<AICarRoad>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 获取当前路点在的这条道路，其中的下一个路点
    /// </summary>
    /// <returns></returns>
    public AICarWayPoint getCurrentRoadNextPoint()
    {
        // Returns null once the waypoint is the last on its road.
        return rootRoad.getNextWaypoint(this);
    }
}
/// <summary>
/// 路段管理器
/// </summary>
public class AICarWayPointManager : MonoBehaviour
{
    public AICarRoad[] aiCarRoads;
}
/// <summary>
/// 路面
/// </summary>
public class RoadPlatform : MonoBehaviour
{
    //容器点管理器
    public ContainerPointManager m_CurrentContainerPointManager;
    public ContainerPointManager m_NIContainerPointManager;
    public RoadType roadType;
    //出口预告牌
    public Transform threeHundred;
    public Transform twoHundred;
    public Transform oneHundred;
    //AICarManager
    AICarManager m_AICarManager;
    private void Awake()
    {
        // Exit guideboards start hidden; other code shows them through ShowExitGuideboard.
        ShowExitGuideboard(false);
    }
    void Start()
    {
        m_AICarManager = AICarManager.instance;
    }
    private void OnEnable()
    {
        // A platform enabled again begins with all its container points empty and unloaded, so
        // AICarManager can fill them anew.
        if (m_CurrentContainerPointManager)
        {
            m_CurrentContainerPointManager.Reset();
        }
        if (m_NIContainerPointManager)
        {
            m_NIContainerPointManager.Reset();
        }
    }
    /// <summary>
    /// 装载AICars
    /// </summary>
    public void LoadAICars(AICarContainer aiCarContainer, ContainerPoint containerPoint)
    {
        LoadAICars(m_CurrentContainerPointManager, aiCarContainer, containerPoint);
    }
    /// <summary>
    /// 装载AICars
    /// </summary>
    public void LoadNIAICars(AICarContainer aiCarContainer, ContainerPoint containerPoint)
    {
        LoadAICars(m_NIContainerPointManager, aiCarContainer, containerPoint);
    }
    /// <summary>
    /// 装载AICars
    /// </summary>
    public void LoadAICars(ContainerPointManager containerPointManager, AICarContainer aiCarContainer, ContainerPoint containerPoint)
    {
        //new物体
        AICarContainer containerCopy = Instantiate(aiCarContainer.transform, containerPoint.transform.position, containerPoint.transform.rotation).GetComponent<AICarContainer>();
        // The container prefab is copied at the point only to read its create-point layout in
        // world space; the copy is destroyed once the cars are placed.
        for (int i = 0; i < containerCopy.aiCars.Length; i++)
        {
            AICarCreatePoint createPoint = containerCopy.aiCars[i];
            if (createPoint != null)
            {
                // Each create point draws the next type from the manager's shuffle bag and records
                // it on the point.
                createPoint.indexForAICarIndex = AICarManager.instance.GetCreateCarIndex();
                AICarController aICarController = m_AICarManager.ObjectFromPool(createPoint.indexForAICarIndex, createPoint.transform.position, createPoint.transform.rotation);
                // Create point i is paired with road i of the manager's waypoint manager, so
                // aiCarRoads needs at least as many entries as the container has create points.
                if (containerPoint.aiCarWayPoints == null || containerPoint.aiCarWayPoints.Length == 0)
                {
                    aICarController.SetTarget(containerPointManager.m_aicarWaypintManager.aiCarRoads[i]);
                }
                else
                {
                    //这里暂时没有
                    aICarController.SetTarget(containerPointManager.m_aicarWaypintManager.aiCarRoads[i], containerPoint.aiCarWayPoints[i].transform);
                }
            }
        }
        // Only the layout copy is destroyed; the cars came from the pool and are not its children,
        // so they stay in the scene.
        Destroy(containerCopy.gameObject);
    }
    public void ShowExitGuideboard(bool show)
    {
        if (threeHundred)
        {
            threeHundred.gameObject.SetActive(show);
        }
        if (twoHundred)
        {
            twoHundred.gameObject.SetActive(show);
        }
        if (oneHundred)
        {
            oneHundred.gameObject.SetActive(show);
        }
    }
}
/// <summary>
/// 傻地隐藏
/// </summary>
public class ShandiHide : MonoBehaviour
{
    public static ShandiHide instance;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // The renderer starts visible and is hidden once any collider carrying a PlatformObject
        // enters this trigger.
        transform.GetComponent<Renderer>().enabled = true;
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.GetComponent<PlatformObject>())
        {
            transform.GetComponent<Renderer>().enabled = false;
        }
    }
}
public class AICarPath : MonoBehaviour
{
    public AICarPathPoints[] aiCarPathsPoints;
    // Use this for initialization
    void Start()
    {
        Init();
    }
    void Init()
    {
        int count = transform.childCount;
        // Collects the AICarPathPoints on each child in hierarchy order; the path's own renderer
        // is hidden.
        aiCarPathsPoints = new AICarPathPoints[count];
        for (int i = 0; i < count; i++)
        {
            aiCarPathsPoints[i] = transform.GetChild(i).gameObject.GetComponent<AICarPathPoints>();
        }
        GetComponent<Renderer>().enabled = false;
    }
}

public class AICarPathMananger : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
/// <summary>
/// Ai小车交路点脚本
/// </summary>
public class AICarPathPoint : MonoBehaviour
{
    /// <summary>
    /// 路点的游戏物体在其父游戏物体的下标～那么就暂时理解为路点下标
    /// </summary>
    public int pathIndex;
}
public class AICarPathPoints : MonoBehaviour
{
    public Transform[] aiCarPathPoints;
    // Use this for initialization
    void Start()
    {
        Init();
    }
    void Init()
    {
        int count = transform.childCount;
        aiCarPathPoints = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            aiCarPathPoints[i] = transform.GetChild(i);
            // Each child gets an AICarPathPoint holding its child index, and its renderer is
            // hidden, so the markers are not drawn at run time.
            aiCarPathPoints[i].gameObject.AddComponent<AICarPathPoint>().pathIndex = i;
            aiCarPathPoints[i].gameObject.GetComponent<Renderer>().enabled = false;
        }
    }
    public AICarPathPoint getTransformByIndex(int index)
    {
        // Returns the AICarPathPoint that Init added to the child at that index.
        return aiCarPathPoints[index].GetComponent<AICarPathPoint>();
    }
}

/// <summary>
/// 路口
/// </summary>
public class RoadCrossing : MonoBehaviour
{
    /// <summary>
    /// 路口类型
    /// </summary>
    public CrossingType crossingType;
    /// <summary>
    /// 下一个该走的方向标记
    /// </summary>
    [HideInInspector]
    public ShouldTurnDirection shouldTurnDirection;

    /// <summary>
    /// 标记左转的对象
    /// </summary>
    public GameObject leftTrigger;
    /// <summary>
    /// 标记右转的对象
    /// </summary>
    public GameObject rightTrigger;
    /// <summary>
    /// 标记直线的对象
    /// </summary>
    public GameObject centerTrigger;
    // Use this for initialization
    void Start()
    {
        // Each trigger present is told which direction it stands for, which RoadTrigger passes on
        // to the player car.
        RoadTrigger roadTrigger;
        if (leftTrigger)
        {
            roadTrigger = leftTrigger.GetComponent<RoadTrigger>();
            roadTrigger.turnDirection = TurnDirection.TurnLeft;
        }
        if (rightTrigger)
        {
            roadTrigger = rightTrigger.GetComponent<RoadTrigger>();
            roadTrigger.turnDirection = TurnDirection.TurnRight;
        }
        if (centerTrigger)
        {
            roadTrigger = centerTrigger.GetComponent<RoadTrigger>();
            roadTrigger.turnDirection = TurnDirection.GoStraight;
        }
    }
    /// <summary>
    /// 根据转弯方向获得转弯对象
    /// </summary>
    /// <returns></returns>
    public GameObject GetTurnPointTransform()
    {
        // Maps the direction chosen in OnEnable to its trigger object; an unassigned trigger gives
        // null.
        switch (shouldTurnDirection)
        {
            case ShouldTurnDirection.GoStraight:
                return centerTrigger;
            case ShouldTurnDirection.TurnLeft:
                return leftTrigger;
            case ShouldTurnDirection.TurnRight:
                return rightTrigger;
        }
        return null;
    }

    void OnEnable()
    {

        //每次开启转弯的方向 就等于下一个路口的转弯方向
        int index = Random.Range(0, 2);
        // Random.Range with int bounds excludes the maximum, so index is 0 or 1, an even split
        // between going straight and the one allowed turn; the bridge draws its own value from 0
        // to 2.
        switch (crossingType)
        {
            case CrossingType.FreeWayExit://高速匝出
                //直线，右转
                if (index == 0)
                    shouldTurnDirection = ShouldTurnDirection.GoStraight;
                else
                    shouldTurnDirection = ShouldTurnDirection.TurnRight;
                break;
            case CrossingType.SimpleWayFork1://高速简单岔出
                //直线，右转
                if (index == 0)
                    shouldTurnDirection = ShouldTurnDirection.GoStraight;
                else
                    shouldTurnDirection = ShouldTurnDirection.TurnRight;
                break;
            case CrossingType.SompleWayFork2://高速简单岔出
                //直线，右转
                if (index == 0)
                    shouldTurnDirection = ShouldTurnDirection.GoStraight;
                else
                    shouldTurnDirection = ShouldTurnDirection.TurnRight;
                break;
            case CrossingType.RenzixingFork://高速入字形岔出

                //直线，左转
                if (index == 0)
                    shouldTurnDirection = ShouldTurnDirection.GoStraight;
                else
                    shouldTurnDirection = ShouldTurnDirection.TurnLeft;
                break;
            case CrossingType.Qiao: //高速桥
                //直线，左转,右转
                int newIndex = Random.Range(0, 3);
                if (newIndex == 0)
                    shouldTurnDirection = ShouldTurnDirection.TurnLeft;
                else if (newIndex == 1)
                    shouldTurnDirection = ShouldTurnDirection.TurnRight;
                else
                    shouldTurnDirection = ShouldTurnDirection.GoStraight;
                break;
            default:
                shouldTurnDirection = ShouldTurnDirection.GoStraight;
                break;
        }

    }
    /// <summary>
    /// 获得导航图标类型
    /// </summary>
    /// <returns></returns>
    public NavigationIconType getNavigationIconType()
    {
        // The icon follows both the crossing type and the direction chosen in OnEnable; any type
        // not listed falls back to FreeWayExitStraight.
        switch (crossingType)
        {
            case CrossingType.FreeWayExit://高速匝出
                if (shouldTurnDirection == ShouldTurnDirection.GoStraight)
                    return NavigationIconType.FreeWayExitStraight;
                else
                    return NavigationIconType.FreeWayExitTurnRight;
            case CrossingType.SimpleWayFork1://高速简单岔出1
                if (shouldTurnDirection == ShouldTurnDirection.GoStraight)
                    return NavigationIconType.SimpleWayFork1Straight;
                else
                    return NavigationIconType.SimpleWayFork1TurnRight;
            case CrossingType.SompleWayFork2://高速简单岔出2
                if (shouldTurnDirection == ShouldTurnDirection.GoStraight)
                    return NavigationIconType.SimpleWayFork2Straight;
                else
                    return NavigationIconType.SimpleWayFork2TurnRight;
            case CrossingType.RenzixingFork:// 仁字形岔出
                if (shouldTurnDirection == ShouldTurnDirection.GoStraight)
                    return NavigationIconType.RenzixingForkStraight;
                else
                    return NavigationIconType.RenzixingForkLeft;
            case CrossingType.Qiao:
                if (shouldTurnDirection == ShouldTurnDirection.GoStraight)
                    return NavigationIconType.QiaoStraight;
                else if (shouldTurnDirection == ShouldTurnDirection.TurnRight)
                    return NavigationIconType.QiaoRight;
                else
                    return NavigationIconType.QiaoLeft;
            default:
                return NavigationIconType.FreeWayExitStraight;

        }
    }
    /// <summary>
    /// 当触发发trigger的时候
    /// </summary>
    public bool OnTriggerObjTrigged(GameObject obj)
    {
        // The trigger the player hit is correct when it matches shouldTurnDirection; a wrong one
        // reports a failed task and returns false outside FreeMode, while FreeMode always returns
        // true.
        if ((leftTrigger != null && obj == leftTrigger && shouldTurnDirection == ShouldTurnDirection.TurnLeft)
            || (rightTrigger != null && obj == rightTrigger && shouldTurnDirection == ShouldTurnDirection.TurnRight)
            || (centerTrigger != null && obj == centerTrigger && shouldTurnDirection == ShouldTurnDirection.GoStraight))
        {

        }
        else
        {
            //测试时候用
            if (GameData.Instance().gameModeController.CarGameModeType != GameModeType.FreeMode)
            {
                TaskPanelUIManager.instance.NotCompletionOfTask(TaskOverType.Notfollowingthenavigation);
                return false;
            }
        }
        return true;
    }
}
/// <summary>
/// 道路重置点Trigger
/// </summary>
public class RoadResetTrigger : MonoBehaviour
{
    /// <summary>
    /// 重置的位置
    /// </summary>
    public Transform positionTransform = null;
    private void OnTriggerEnter(Collider other)
    {
        // Only objects on the Player layer trigger a reset, and positionTransform has to be
        // assigned.
        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            CarPlayerController.instance.TriggedResetPositionTrigger(positionTransform.position, positionTransform.rotation);
        }
    }
}

/// <summary>
/// 道路Trigger
/// </summary>
public class RoadTrigger : MonoBehaviour
{

    /// <summary>
    /// 路口生成器
    /// </summary>
    private InfiniteObjectGenerator infiniteObjectGenerator;
    /// <summary>
    /// 路口
    /// </summary>
    private RoadCrossing roadCrossing;

    /// <summary>
    /// 该对象的代表的转弯曲向
    /// </summary>
    public TurnDirection turnDirection;

    /// <summary>
    /// CarPlayerController
    /// </summary>
    private CarPlayerController carPlayerController;
    /// <summary>
    /// 已经触发过玩家
    /// </summary>
    private bool triggedPlayer;
    // Use this for initialization

    void OnEnable()
    {
        // Re-armed on every enable, so a reused road segment reacts to the player once again.
        triggedPlayer = false;
    }
    private void Start()
    {
        carPlayerController = CarPlayerController.instance;
        infiniteObjectGenerator = InfiniteObjectGenerator.instance;
        // The crossing is read from the parent object, so each RoadTrigger has to sit directly
        // under its RoadCrossing.
        roadCrossing = transform.parent.GetComponent<RoadCrossing>();
    }
    /// <summary>
    /// 触发器触发
    /// </summary>
    public bool OnTrigged()
    {
        return roadCrossing.OnTriggerObjTrigged(this.gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        // Fires once per enable for the player: it turns the car, marks this trigger for the
        // generator and, in task mode, checks the navigation choice.
        if (other.gameObject.layer == LayerMask.NameToLayer("Player") && !triggedPlayer)
        {
            //汽车更改方向
            carPlayerController.TriggedRoadTrigger(turnDirection);
            //当前路段创建新的路段，标记
            infiniteObjectGenerator.triggerTransform = this.transform;
            //已经触发过玩家
            triggedPlayer = true;

            //是否是任务模式
            if (GameData.Instance().gameModeController.CarGameModeType == GameModeType.TaskMode)
            {
                //得出触发的Trigger类型
                OnTrigged();
            }
        }
    }

}
/// <summary>
/// 汽车转弯Trigger
/// </summary>
public class CarTurnTrigger : MonoBehaviour
{
    /// <summary>
    /// Unity adds the BoxCollider and Rigidbody when this component is added in the editor, so the
    /// trigger callbacks have the parts they need.
    /// </summary>
    [RequireComponent(typeof(BoxCollider))]
    [RequireComponent(typeof(Rigidbody))]
    public class TurnTrigger : MonoBehaviour
    {
        private PlatformObject platform;
        private bool hasTurned;

        public void Start()
        {

            this.platform = transform.parent.GetComponent<PlatformObject>();
        }

        public void OnEnable()
        {
            hasTurned = false;
        }

        public void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.layer == LayerMask.NameToLayer("Player") && !hasTurned)
            {
                // Picks a side at random and flips it when the platform does not allow that turn;
                // when the platform allows neither turn, the flip still lands on the other side.
                bool rightTurn = Random.value > .5f;
                if ((rightTurn && !platform.rightTurn) ||
                    (!rightTurn && !platform.leftTurn))
                {
                    rightTurn = !rightTurn;
                }

                CarController.instance.Turn(rightTurn, false);
                hasTurned = true;
            }
        }

        public void OnTriggerExit(Collider other)
        {

            // Leaving the trigger re-arms it, so the player entering again turns again.
            if (other.gameObject.layer == LayerMask.NameToLayer("Player") && hasTurned)
            {
                hasTurned = false;
            }
        }
    }
}
public class PlayerCarColor : MonoBehaviour
{
    public Renderer carBodyRenderer;
    private Shader carShader;
    public Material material;
    void Start()
    {
        // The chosen vehicle's MainColor is an index into the default colour table.
        Color color = CarColorData.Instance().defaultColors[GameData.Instance().vehicleDataManager.GetChoiseVehicleProperty().MainColor];
        //Material
        carBodyRenderer.material.color = color;
    }

    public void SetColor(Color color)
    {
        float time = 0.5f;
        // Both the renderer's own material and the assigned material fade to the new colour over
        // half a second with DOTween tweens.
        carBodyRenderer.material.DOColor(color, time);
        material.DOColor(color, time);
    }
}
public class PlayerCarColorController
{
}
/// <summary>
/// Holds a player's ID, nickname and best score through plain properties.
/// </summary>
public class PlayerInfo
{
    /// <summary>
    /// 玩家ID
    /// </summary>
    private int _playerID;
    /// <summary>
    /// 玩家昵称
    /// </summary>
    private string _playerNickName;
    /// <summary>
    /// 玩家最好记录
    /// </summary>
    private int _highestScore;

    public int PlayerID
    {
        get
        {
            return _playerID;
        }

        set
        {
            _playerID = value;
        }
    }

    public string PlayerNickName
    {
        get
        {
            return _playerNickName;
        }

        set
        {
            _playerNickName = value;
        }
    }

    public int HighestScore
    {
        get
        {
            return _highestScore;
        }
        set
        {
            _highestScore = value;
        }
    }
}
public class ScreenChange : MonoBehaviour
{
    public enum ScreenType
    {
        /// <summary>
        /// 竖屏
        /// </summary>
        Portrait,
        /// <summary>
        /// 横屏
        /// </summary>
        Landscape,
    }
    public ScreenType screenType = ScreenType.Portrait;

    /// <summary>
    /// The orientation is set once, on wake, from the value chosen in the inspector.
    /// </summary>
    private void Awake()
    {
        switch (screenType)
        {
            case ScreenType.Portrait:
                Screen.orientation = ScreenOrientation.Portrait;
                break;
            case ScreenType.Landscape:
                Screen.orientation = ScreenOrientation.LandscapeLeft;
                break;
            default:
                break;
        }
    }
}
public class ShamoFloorManager : MonoBehaviour
{
    //地面预设对象
    public Transform floorPrefab;
    //这里的坐标索引，实际上和地面预设的坐标成反比的对应关系。
    public Transform[][] floors;
    //玩家汽车
    private Transform playerCar;
    //预设背景的长宽 
    public float prefabWidth;
    public float prefabHeight;
    //地面预设的高度
    public float dituPositionY;
    //列
    private int w;
    //行
    private int h;
    //自己添加一个x空间的数值
    private float x;
    //自己添加一个y空间的数值
    private float y;

    /// <summary>
    /// Four copies of the floor prefab form a two-by-two grid under this object, and Update moves
    /// the whole grid to follow the player.
    /// </summary>
    void Start()
    {
        //生成对象实例
        floors = new Transform[2][];

        //生成二维数组
        for (int i = 0; i < 2; i++)
        {
            floors[i] = new Transform[2];
        }

        playerCar = CarPlayerController.instance.transform;

        //获取预设背景长宽
        prefabWidth = floorPrefab.GetComponent<MeshFilter>().mesh.bounds.size.x;
        prefabHeight = floorPrefab.GetComponent<MeshFilter>().mesh.bounds.size.z;

        //生成背景然后摆放好位置
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                floors[i][j] = Instantiate<Transform>(floorPrefab);
                floors[i][j].parent = transform;
                // With a tile 100 wide and 100 deep, the copies sit at local (0,0), (-100,0),
                // (0,-100) and (-100,-100).
                floors[i][j].localPosition = new Vector3(-i * prefabWidth, 0, -j * prefabHeight);
            }
        }
        //SM游戏地面，用一个四宫格的方式。其中的原理就是根据汽车当前的位置，动态更新下一次汽车在相应区域的背景。具体请看后面的代码
        //这里的坐标索引，实际上和地面预设的坐标成反比的对应关系。
        //这里的坐标索引，实际上和地面预设的坐标成反比的对应关系。
        transform.position = new Vector3(0, dituPositionY, 0);
        // Only the copies are used from here on, so the prefab object is removed from the scene.
        Destroy(floorPrefab.gameObject);
    }
    /// <summary>
    /// 刷新地图位置
    /// </summary>
    void UpdatePosition()
    {
        //增量计算
        Vector3 playerPosition = playerCar.position;
        //计算列
        w = Mathf.FloorToInt(Mathf.Abs(playerPosition.x) / prefabWidth * 2);
        //计算行
        h = Mathf.FloorToInt(Mathf.Abs(playerPosition.z) / prefabHeight * 2);

        x = 0;
        y = 0;
        // With a tile width of 100 and the player at x = 130, w = floor(2.6) = 2 and x = 1, so the
        // grid sits at 100; at x = 160, w = 3 and x = 2, so it sits at 200. Negative player
        // coordinates give the same step mirrored.
        x = Mathf.CeilToInt(w * 0.5f);
        y = Mathf.CeilToInt(h * 0.5f);
        if (playerPosition.x < 0)
            x = -Mathf.Abs(x);
        if (playerPosition.z < 0)
            y = -Mathf.Abs(y);
        //应该放背景的位置
        transform.position = new Vector3(x * prefabWidth, dituPositionY, y * prefabHeight);
    }
    void Update()
    {
        // Picks up the player transform again if it was lost, for example when the player object
        // was replaced.
        if (playerCar == null && CarPlayerController.instance.transform != null)
        {
            playerCar = CarPlayerController.instance.transform;
            if (playerCar == null)
            {
                return;
            }
        }
        //不考虑跳转的时候 需要更新
        UpdatePosition();
    }
}
/// <summary>
/// 显示FPS信息
/// </summary>
public class ShowFPSInfo : MonoBehaviour
{
    public UnityEngine.UI.Text tvFpsInfo;
    int frameCount;
    float elapsed;
    public float showTime = 1;
    void Update()
    {
        frameCount++;
        elapsed += Time.deltaTime;
        // Frames and time pile up until showTime passes: 60 frames over 1.0 second give 60 frames
        // per second and about 16.7 ms per frame.
        if (elapsed >= showTime)
        {
            //帧数
            float fps = frameCount / elapsed;
            //一帧的毫秒数
            float ms = elapsed * 1000f / frameCount;
            tvFpsInfo.text = string.Format(" FPS：{0:0.0} ms ({1:0.} 帧每秒)", ms, fps);
            frameCount = 0;
            // Subtracting showTime instead of zeroing keeps the time beyond the window for the
            // next one.
            elapsed -= showTime;
        }
    }
}
