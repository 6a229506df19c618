/*
 * Runs a kinematic traffic car that starts driving when the player comes within a squared-distance
 * threshold and stops once the player is past another. Update decides `moving`, and LateUpdate
 * then spins the tires and pushes the car along its forward axis. Steering bends toward path
 * points picked up when the car's trigger enters AICarPath or AICarPathPoint colliders.
 * CalculateSpeed probes ahead with three parallel rays so the car matches the pace of a car in
 * front or stops behind it. Orient and Reset restore per-placement state and resubscribe to the
 * pause event, while CollidableDeactivation and a hit on the player unsubscribe.
 */
using System;
using System.Runtime;
using UnityEngine;
using InfiniteRunner;
using InfiniteRunner.InfiniteGenerator;
using InfiniteRunner.InfiniteObjects;

public class AICarObstacle : ObstacleObject {
    public Transform carTransform;
    public Transform frontPoint;
    public Transform rearPoint;
    public Transform[] tires;
    public Transform directionTran;
       
    /// <summary>
    /// Compared against a squared distance, so 400 means 20 units. With the default 0 on
    /// endMoveSquaredDistance, a moving car stops on the next Update unless it sits exactly on the
    /// player.
    /// </summary>
    public float startMoveSquaredDistance = 0;
    public float endMoveSquaredDistance = 0;

    /// <summary>
    /// Start overwrites this with 10. Cars behind this one read it in CalculateSpeed to match its
    /// pace.
    /// </summary>
    public float forwardSpeed;
    public float horizontalSpeed;

    public Animation obstacleAnimation;
    
    /// <summary>
    /// Written by Update and read by LateUpdate, so a change takes effect in the same frame.
    /// </summary>
    private bool moving = false;
    private float yAngle = 0f;

    private float lastSquareMagnitude = 0f;
    private Rigidbody thisRigidbody;
    private Transform playerTransform;

    private int floorLayer;
    private int aiCarLayer;

    private BoxCollider boxCollider;
    /// <summary>
    /// The car's width across its direction of travel, used as the spacing of the side probe rays.
    /// </summary>
    private float overrideSizeX;
    private int obstacleLayer;
    /// <summary>
    /// The lateral limit on either side of the road centre that lateral targets are kept within.
    /// </summary>
    private float RoadWidth;

    private Transform carbody;
    private Collider carCollider;
    private int prevHitHashCode;

    /// <summary>
    /// The last lateral target. RaycastByPosition starts from it and returns it unchanged when it
    /// meets the same obstacle again.
    /// </summary>
    private float targetPositionX;
    private GameObject hitObj;

	private AICarPathPoints currentPathPoints;
	/// <summary>
	/// The point the car steers toward. When it is null the car keeps its current heading.
	/// </summary>
	private AICarPathPoint targetAICarPathPoint;

	/// <summary>
	/// Zeroes inherited fields before Awake; Start replaces overrideSize with the body's renderer
	/// size.
	/// </summary>
	public AICarObstacle(){
		overrideSize = Vector3.zero;
		CarDirection = Vector3.zero;
	}

    /// <summary>
    /// Records the spawn pose so Reset can restore it, and caches the layer indices that the
    /// raycasts turn into masks as 1 &lt;&lt; layer.
    /// </summary>
    public override void Awake() {
        base.Awake();
        startLocalPosition = transform.localPosition;
        startLocalRotation = transform.localRotation;

        platformLayer = LayerMask.NameToLayer("Platform");
        floorLayer = LayerMask.NameToLayer("Floor");
        aiCarLayer = LayerMask.NameToLayer("AICar");
        obstacleLayer = LayerMask.NameToLayer("Obstacle");
        
    }

    public override void Start() {
        base.Start();
        forwardSpeed = 10;
        // Start needs a BoxCollider, a child at "Car/Body" with a Collider and a Renderer, and a
        // manager instance, or these lookups fail.
        boxCollider = GetComponent<BoxCollider>();        
        
        thisRigidbody = GetComponent<Rigidbody>();
        if (!thisRigidbody) {
            thisRigidbody = gameObject.AddComponent<Rigidbody>();
        }
        // Motion comes only from transform writes, so the body is made kinematic and gravity-free;
        // one is added if it is missing.
        thisRigidbody.useGravity = false;
        thisRigidbody.isKinematic = true;

        carbody = transform.Find("Car/Body");
        carCollider = carbody.GetComponent<Collider>();
        // A solid body collider is what lets OnCollisionEnter report the player.
        carCollider.isTrigger = false;
        
        overrideSize = carbody.GetComponent<Renderer>().bounds.size;
        
        // Renderer bounds are world-aligned. At 0 or 180 degrees the car's width lies along x, and
        // otherwise it is taken from z; for example, at 90 degrees it is bounds.size.z.
        if (yAngle == 0f || yAngle == 180f) {
            overrideSizeX = overrideSize.x;
        }
        else {
            overrideSizeX = overrideSize.z;
        }
        
        // Update reads playerTransform, so it is only set when one of the controllers exists.
        if (CarController.instance != null || CarPlayerController.instance != null) {
            UpdatePlayerTransform();
        }
        RoadWidth = InfiniteObjectGenerator.instance.slotDistance * transform.localScale.x;

        // Unsubscribed in CollidableDeactivation, so a car that is deactivated stops receiving
        // pause events; Orient or Reset may have subscribed already.
        CarGameManager.instance.OnPauseGame -= GamePaused;
        CarGameManager.instance.OnPauseGame += GamePaused;
    }

    /// <summary>
    /// Prefers CarController over CarPlayerController and re-enables the component so Update runs.
    /// </summary>
    private void UpdatePlayerTransform() {
        if (CarController.instance) {
            playerTransform = CarController.instance.transform;
        } else {
            playerTransform = CarPlayerController.instance.transform;
        }
        enabled = true;
    }

    public override void Orient(PlatformObject parent, Vector3 position, Quaternion rotation)
    {
        // Clears driving state so a re-placed car waits for the player again and steers from its
        // new heading.
        base.Orient(parent,position,rotation);
        collideWithPlayer = true;
        moving = false;
        lastSquareMagnitude = float.PositiveInfinity;
        moveVector = Vector3.zero;
        yAngle = transform.eulerAngles.y;
        targetPositionX = transform.localPosition.x;
        hitObj = null;
        // Listens to pauses again after CollidableDeactivation or a hit, once only.
        CarGameManager.instance.OnPauseGame -= GamePaused;
        CarGameManager.instance.OnPauseGame += GamePaused;
        Debug.LogError("Orient ~~~ AICarObstacle");
    }

    /// <summary>
    /// Differs from Orient in that it also snaps the car back to its Awake pose and drops any path,
    /// so it drives straight until it enters a path trigger again. yAngle and targetPositionX are
    /// read before the pose is restored.
    /// </summary>
    public void Reset() {
        Debug.Log("Reset AICarObstacle");
        collideWithPlayer = true;
        moving = false;
        lastSquareMagnitude = float.PositiveInfinity;
        moveVector = Vector3.zero;
        yAngle = transform.eulerAngles.y;
        targetPositionX = transform.localPosition.x;
        transform.localPosition = startLocalPosition;
        transform.localRotation = startLocalRotation;
        hitObj = null;
		currentPathPoints = null;
		targetAICarPathPoint = null;
        CarGameManager.instance.OnPauseGame -= GamePaused;
        CarGameManager.instance.OnPauseGame += GamePaused;
    }

    /// <summary>
    /// Starts or stops driving by squared distance to the player: the car starts inside
    /// startMoveSquaredDistance and stops once the player is beyond endMoveSquaredDistance. A
    /// start threshold of 0 never starts the car.
    /// </summary>
    public void Update() {
        if (!CarGameManager.instance.IsGamePaused() && CarGameManager.instance.IsGameActive()) {
            if (moving) {
                // When collideWithPlayer is false neither check runs and moving keeps its value.
                // For example, with startMoveSquaredDistance 400 the car starts once the player is
                // within 20 units.
                if(collideWithPlayer && Vector3.SqrMagnitude(transform.position - playerTransform.position) > endMoveSquaredDistance )
                {
                    moving = false;
                }
            } else
            {
                if (collideWithPlayer && Vector3.SqrMagnitude(transform.position - playerTransform.position) < startMoveSquaredDistance )
                {
                    moving = true;
                }
            }
        }
    }

    private void UpdateRotateTires() {
        if (tires != null) {
            for (int i = 0; i < tires.Length; i++) {
                // Spins each tire at a fixed 1800 degrees per second about local x, independent of
                // speed, so the tires also turn while the car is held at speed 0.
                tires[i].transform.Rotate(360 * Time.deltaTime * 5, 0, 0);
            }
        }
    }

    void UpdatePosition() {
        Vector3 pivotPosition = Vector3.zero;
        RaycastHit hit;
        // Casts from the collider centre along the car's down axis and reparents the car to the
        // Platform below, falling back to a Floor.
        if (Physics.Raycast(transform.position + boxCollider.center, -transform.up, out hit, Mathf.Infinity, 1 << platformLayer)) {
            SetParent(hit.collider.transform);
        } else if (Physics.Raycast(transform.position + boxCollider.center, -transform.up, out hit, Mathf.Infinity, 1 << floorLayer)) 
        {
            SetParent(hit.collider.transform);
        }
    }

    /// <summary>
    /// Runs after Update, so movement uses the moving flag decided in the same frame.
    /// </summary>
    void LateUpdate() {
        if (!CarGameManager.instance.IsGamePaused() && CarGameManager.instance.IsGameActive()) {
            if (moving) {
                UpdateRotateTires();
                CarMove();
            }
        }
    }

	void CarMove(){
		if (targetAICarPathPoint != null) {
			Vector3 toTarget = (targetAICarPathPoint.transform.position - transform.position);
			// Blending with t = deltaTime closes a frame-sized fraction of the gap between the
			// current heading and the target direction, giving a gradual turn.
			transform.forward = Vector3.Lerp (transform.forward, toTarget, Time.deltaTime);
		} 
		float speed = CalculateSpeed ();
		// For example, at speed 10 and 60 fps the car advances about 0.167 units a frame.
		Vector3 move = (transform.forward * Time.deltaTime * speed);
			
		transform.position += move;
	}

    /// <summary>
    /// Three 5-unit rays on the AICar layer, centre first and then half a car width to the right
    /// and left; the first one that hits decides. The hit collider is taken to sit two levels below
    /// the other car's root, as Car/Body does.
    /// </summary>
    private float CalculateSpeed() {
        float rayDistance = 5f;
        float xOffset = overrideSizeX;
        Debug.DrawRay(directionTran.position, transform.forward * rayDistance, Color.black);
        Debug.DrawRay(directionTran.position + directionTran.right * xOffset/2, transform.forward * rayDistance, Color.black);
        Debug.DrawRay(directionTran.position - directionTran.right * xOffset/2, transform.forward * rayDistance, Color.black);
        

        RaycastHit hit;
        if (Physics.Raycast(directionTran.position, transform.forward, out hit, rayDistance, 1 << aiCarLayer)) {
            AICarObstacle aiCarObstacle = hit.collider.transform.parent.parent.GetComponent<AICarObstacle>();

            // An enabled car more than 4 units ahead sets this car's speed to its own. A closer
            // one, a disabled one (for example after hitting the player) or a missing component
            // stops this car. At 4.5 units it follows; at 3 it stops.
            if (aiCarObstacle && aiCarObstacle.enabled && hit.distance > 4) {
                return aiCarObstacle.forwardSpeed;
            } else {
                return 0;
            }
        } else if (Physics.Raycast((directionTran.position + directionTran.right * xOffset/2), transform.forward, out hit, rayDistance, 1 << aiCarLayer)) {
            AICarObstacle aiCarObstacle = hit.collider.transform.parent.parent.GetComponent<AICarObstacle>();
            if (aiCarObstacle && aiCarObstacle.enabled && hit.distance > 4) {
                return aiCarObstacle.forwardSpeed;
            } else {
                return 0;
            }

        } else if (Physics.Raycast((directionTran.position - directionTran.right * xOffset/2), transform.forward, out hit, rayDistance, 1 << aiCarLayer)) {
            AICarObstacle aiCarObstacle = hit.collider.transform.parent.parent.GetComponent<AICarObstacle>();
            if (aiCarObstacle && aiCarObstacle.enabled && hit.distance > 4) {
                return aiCarObstacle.forwardSpeed;
            } else {
                return 0;
            }
        }


        // Nothing ahead within 5 units, so the car keeps its own speed.
        return forwardSpeed;
    }

    private void ControlTheCarChangeSlots() {
        Vector3 toPosition = new Vector3(GetSlot(), transform.localPosition.y, transform.localPosition.z);
        // Slides local x toward the chosen lateral target at 2 units per second, leaving y and z
        // as they are.
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, toPosition, Time.deltaTime * 2f); 
    }

    private float GetSlot() {
        float rayDistance = 5f;
        float xOffset = overrideSizeX;
        Debug.DrawRay(directionTran.position, transform.forward * rayDistance, Color.black);
        Debug.DrawRay(directionTran.position + directionTran.right * xOffset/2, transform.forward * rayDistance, Color.black);
        Debug.DrawRay(directionTran.position - directionTran.right * xOffset/2, transform.forward * rayDistance, Color.black);
        

        RaycastHit hit;
        
        // Starts from the current local x, so a repeated hit on the same obstacle in
        // RaycastByPosition keeps the car where it is.
        targetPositionX = transform.localPosition.x;
        if (Physics.Raycast(directionTran.position, transform.forward, out hit, rayDistance, 1 << obstacleLayer)) {
            targetPositionX = RaycastByPosition(hit);
        } else if (Physics.Raycast((directionTran.position + directionTran.right * xOffset/2), transform.forward, out hit, rayDistance, 1 << obstacleLayer)) {
            targetPositionX = RaycastByPosition(hit);            
        } else if (Physics.Raycast((directionTran.position - directionTran.right * xOffset/2), transform.forward, out hit, rayDistance, 1 << obstacleLayer)) {
            targetPositionX = RaycastByPosition(hit);            
        } else {
            // With no Obstacle-layer hit ahead, the car stays in its current lateral position.
            return transform.localPosition.x;
        }

        // Converts to the parent's unscaled units, then pulls values past either road limit back
        // inside by half the car width plus 0.01. For example, RoadWidth 6, width 2 and t 7 give
        // 4.99.
        float t = targetPositionX / transform.parent.localScale.x;
        if (t < -RoadWidth) {
            t = -RoadWidth + xOffset/2 + 0.01f;
        } else if (t > RoadWidth) {
            t = RoadWidth - xOffset/2 - 0.01f;
        }
        targetPositionX = t;

        return t;
    }

    private float RaycastByPosition(RaycastHit hit) {
        float slot = targetPositionX;
        GameObject newHitObj = hit.collider.gameObject;

        // A new side is chosen only when the hit object changes, which avoids re-deciding every
        // frame against the same obstacle.
        if (hitObj != newHitObj) {
            hitObj = newHitObj;
            Vector3 hitSize = hitObj.GetComponent<Renderer>().bounds.size;

            Vector3 hitLocalPosition = hit.collider.transform.localPosition;

            Vector3 thisRight = transform.TransformDirection(Vector3.right);
            Vector3 targetDir = hitObj.transform.position - transform.position;
            // A non-negative dot product means the obstacle is on the car's right or dead ahead.
            // The first choice is the far side of the obstacle, and the near side is used if the
            // far side would cross the road limit. For example, obstacle x 2, width 2, car width 2
            // gives 4.01; with RoadWidth 4 that switches to -0.01.
            if (Vector3.Dot(thisRight, targetDir) >= 0) {
                var right = hitLocalPosition.x + (hitSize.x/2) + (overrideSize.x/2) + 0.01f;                
                if (right > RoadWidth) {
                    slot = hitLocalPosition.x - (hitSize.x/2) - (overrideSize.x / 2) - 0.01f;                    
                } else {
                    slot = hitLocalPosition.x + (hitSize.x/2) + (overrideSize.x/2) + 0.01f;
                }
                
            } else {
                var left = hitLocalPosition.x - (hitSize.x/2) - (overrideSize.x / 2) - 0.01f;
                if (left < -RoadWidth) {
                    slot = hitLocalPosition.x + (hitSize.x/2) + (overrideSize.x/2) + 0.01f;                    
                } else {
                    slot = hitLocalPosition.x - (hitSize.x/2) - (overrideSize.x / 2) - 0.01f;
                }
                
            }
        }
        return slot;
    }
    
    /// <summary>
    /// Drops world-down rays from the front and rear points onto Platform or Floor. When both land,
    /// the body is aimed from the rear ground point to the front one and that slope is stored in
    /// CarDirection.
    /// </summary>
    void UpdateRotationForRoad() {
        float deltaHeight = 0f;
        RaycastHit hit;
        
        float frontDistance = 0f;
        float rearDistance = 0f;
        Vector3 frontPosition = Vector3.zero;
        Vector3 rearPosition = Vector3.zero;
        Vector3 rayTran = Vector3.zero;

        {
            bool isFontPointDown = false;
            bool isRearPointDowd = false;
            rayTran = frontPoint.position;
            Debug.DrawRay(rayTran, -Vector3.up, Color.black);
            if (Physics.Raycast(rayTran, -Vector3.up, out hit, Mathf.Infinity, (1 << platformLayer) | (1 << floorLayer))) {
                frontDistance = hit.distance;
                frontPosition = hit.point;
                isFontPointDown = true;
            }

            rayTran = rearPoint.position;
            Debug.DrawRay(rayTran, -Vector3.up, Color.black);
            if (Physics.Raycast(rayTran, -Vector3.up, out hit, Mathf.Infinity, (1 << platformLayer) | (1 << floorLayer))) {
                rearDistance = hit.distance;
                rearPosition = hit.point;
                isRearPointDowd = true;
            }
            
            Vector3 carPositionNew = thisRigidbody.position;
            if (isFontPointDown && isRearPointDowd) {                
                var carDir = frontPosition - rearPosition;
                CarDirection = carDir;

                carTransform.rotation = Quaternion.LookRotation(carDir.normalized);

                Quaternion carLocalRotation = carTransform.localRotation;
                
                Vector3 carLocalRotationEuler = carLocalRotation.eulerAngles;
                carLocalRotationEuler.Set(carTransform.localRotation.eulerAngles.x, 0, carTransform.localRotation.eulerAngles.y);
                
                if (Physics.Raycast(thisRigidbody.position + boxCollider.center, -transform.up, out hit, Mathf.Infinity, (1 << platformLayer) | (1 << floorLayer))) {
                    deltaHeight = hit.distance;
                } 
                carPositionNew.y = hit.point.y;
                carPositionNew = carPositionNew + pivotOffset;
                // The height is eased toward the ground under the collider plus pivotOffset at
                // rate deltaTime*20, which is about a third of the gap per frame at 60 fps.
                transform.position = Vector3.Lerp(transform.position, carPositionNew, Time.deltaTime * 20);
                
            } else {
                carTransform.localRotation.eulerAngles.Set(0, 0, 0);
                if (Physics.Raycast(transform.position + boxCollider.center, -transform.up, out hit, Mathf.Infinity, (1 << platformLayer) | (1 << floorLayer))) {
                    deltaHeight = hit.distance;                    
                    carPositionNew.y = hit.point.y;
                    carPositionNew = carPositionNew + pivotOffset;                
                    transform.position = Vector3.Lerp(transform.position, carPositionNew, Time.deltaTime * 20);
                }
            }
        }

        if (moveVector.magnitude != 0) {
            // Spends moveVector at 10 units per second, so an offset of (3,0,0) is applied over
            // 0.3 seconds and then reaches zero.
            Vector3 move = Vector3.MoveTowards(Vector3.zero, this.moveVector, Time.deltaTime * 10);
            transform.position += move;
            moveVector -= move;
        }

    }


    public override void OnTriggerEnter(Collider other) {
        if (!CarGameManager.instance.IsGamePaused() && CarGameManager.instance.IsGameActive()) {
            // Triggers are ignored while paused or inactive. Base handling runs before path
            // tracking.
            base.OnTriggerEnter(other);

            if (other.gameObject.layer == LayerMask.NameToLayer("AICarPath")) {
                // Layer names are looked up on every contact.
                CheckPath (other);
            }
        }
    }

    void OnCollisionEnter(Collision collision) {
        if (collision.collider.gameObject.layer == LayerMask.NameToLayer("Player")) {
            // Hitting the player disables the car. Other cars then treat it as blocking and stop
            // behind it when within 4 units; it stops listening to pauses, so a resume does not
            // start it again.
            enabled = false;
            CarGameManager.instance.OnPauseGame -= GamePaused;
        }
    }
    
    
	void CheckPath(Collider other){
		AICarPath aiCarPath =  other.gameObject.GetComponent<AICarPath>();
		if(aiCarPath!=null)
		{
			// pick up a path
			int pathsIndex = UnityEngine.Random.Range(0,aiCarPath.aiCarPathsPoints.Length);
			currentPathPoints = aiCarPath.aiCarPathsPoints[pathsIndex];
			targetAICarPathPoint = currentPathPoints.aiCarPathPoints[0].GetComponent<AICarPathPoint>();
		}
		else
		{
			AICarPathPoint aiCarPathPoint =  other.GetComponent<AICarPathPoint>();
			if(aiCarPathPoint!=null)
			{
				// Only the current target point advances the path, so crossing other points leaves
				// the course unchanged. For example, with 3 points and the target at index 2, 3 >=
				// 3 ends the path and the car drives straight.
				if(targetAICarPathPoint == aiCarPathPoint)
				{
					if((targetAICarPathPoint.pathIndex+1)>=currentPathPoints.aiCarPathPoints.Length)
					{
						// no other way
						currentPathPoints = null;
						targetAICarPathPoint = null;
					}else
					{
						// find next
						targetAICarPathPoint = currentPathPoints.getTransformByIndex(targetAICarPathPoint.pathIndex+1);
					}

				}
			}
		}
	}
    
    public override void CollidableDeactivation() {
        base.CollidableDeactivation();
        // Stops driving and stops pause handling, so a later resume cannot re-enable a deactivated
        // car.
        moving = false;
        thisRigidbody.velocity = Vector3.zero; // стоп
        CarGameManager.instance.OnPauseGame -= GamePaused;
    }

    

    void GamePaused(bool paused) {
        Debug.Log("GamePaused = " + paused);
        // Disabling the component halts Update and LateUpdate. On resume the body becomes
        // non-kinematic with gravity still off.
        enabled = !paused;
        thisRigidbody.isKinematic = paused;
        if (obstacleAnimation) {
        }
    }

}
