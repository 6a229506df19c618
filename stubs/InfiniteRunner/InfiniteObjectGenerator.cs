// Stand-in for the infinite runner kit: lays road pieces ahead of the player, recycles them behind and moves them.
using System.Collections.Generic;
using UnityEngine;
using InfiniteRunner.InfiniteObjects;

namespace InfiniteRunner.InfiniteGenerator
{
    public class InfiniteObjectGenerator : MonoBehaviour
    {
        public static InfiniteObjectGenerator instance;

        // Prefabs: the pieces laid at random, the pieces laid first after a reset (plain or tutorial start), and
        // the obstacles put on the pieces without a turn. A piece's size comes from the BoxCollider on its root.
        public PlatformObject[] platforms = new PlatformObject[0];
        public PlatformObject[] startupPlatforms = new PlatformObject[0];
        public PlatformObject[] tutorialPlatforms = new PlatformObject[0];
        public ObstacleObject[] obstacles = new ObstacleObject[0];
        // The road is kept laid this far ahead of the player; pieces this far along the road behind are taken back.
        public float horizonDistance = 400f;
        public float removeDistance = 100f;
        // Sideways distance from the centre line of the road to its outer lane.
        public float slotDistance = 2f;
        // Set by the road triggers: the player goes straight on (no turn is taken while it is set), and the last
        // trigger the player went through (its crossing takes no turn after that).
        [HideInInspector]
        public bool straightTri;
        [HideInInspector]
        public Transform triggerTransform;

        class Piece
        {
            public PlatformObject prefab;
            public PlatformObject platform;
            public ObstacleObject obstaclePrefab;
            public ObstacleObject obstacle;
        }

        // The laid pieces in road order, oldest first; all are children of the holder, which MoveObjects moves.
        List<Piece> run = new List<Piece>();
        Dictionary<PlatformObject, List<PlatformObject>> platformPool = new Dictionary<PlatformObject, List<PlatformObject>>();
        Dictionary<ObstacleObject, List<ObstacleObject>> obstaclePool = new Dictionary<ObstacleObject, List<ObstacleObject>>();
        Transform holder;
        // Offsets from the holder: where the next piece starts, and a point on the centre line of the road.
        Vector3 spawnOffset;
        Vector3 roadOffset;
        Vector3 spawnDirection;
        Vector3 moveDirection;
        PlatformObject passedTurn;
        bool ready;

        void Awake()
        {
            instance = this;
            holder = new GameObject("InfiniteObjects").transform;
        }

        void Start()
        {
            ResetValues();
            if (!ShowStartupObjects(false))
            {
                SpawnObjectRun(false);
            }
            ReadyFromReset();
        }

        // Takes back every piece and starts the road again at this object, along its forward.
        public void ResetValues()
        {
            for (int i = run.Count - 1; i >= 0; i--)
            {
                Recycle(i);
            }
            holder.position = transform.position;
            spawnDirection = Flat(transform.forward);
            moveDirection = spawnDirection;
            spawnOffset = Vector3.zero;
            roadOffset = Vector3.zero;
            passedTurn = null;
            straightTri = false;
            triggerTransform = null;
            ready = false;
        }

        public void ReadyFromReset()
        {
            ready = true;
        }

        // Lays the tutorial or the startup pieces in order, without obstacles; false when there are none.
        public bool ShowStartupObjects(bool tutorial)
        {
            PlatformObject[] pieces = tutorial ? tutorialPlatforms : startupPlatforms;
            for (int i = 0; i < pieces.Length; i++)
            {
                Lay(pieces[i], false);
            }
            return pieces.Length > 0;
        }

        // Lays random pieces until the road reaches horizonDistance from the player, or ends in a turn not yet taken.
        public void SpawnObjectRun(bool withObstacles)
        {
            Vector3 player = PlayerPosition();
            while (platforms.Length > 0 && !WaitingForTurn() && Vector3.Distance(holder.position + spawnOffset, player) < horizonDistance)
            {
                Lay(platforms[Random.Range(0, platforms.Length)], withObstacles);
            }
        }

        public void UpdatePlayerPositionAndDirection()
        {
            if (!ready)
            {
                return;
            }
            if (triggerTransform)
            {
                PlatformObject crossing = triggerTransform.GetComponentInParent<PlatformObject>();
                if (crossing)
                {
                    passedTurn = crossing;
                }
                triggerTransform = null;
            }
            KeepRun();
        }

        // Takes back, in road order, the pieces that end removeDistance or more along the road behind the piece the
        // player is on, and lays the road on ahead of it.
        void KeepRun()
        {
            int current = PlayerPiece();
            while (current > 0 && RoadBehind(current) >= removeDistance)
            {
                Recycle(0);
                current--;
            }
            SpawnObjectRun(true);
        }

        // The latest laid piece under the player, or -1.
        int PlayerPiece()
        {
            Vector3 player = PlayerPosition();
            for (int i = run.Count - 1; i >= 0; i--)
            {
                BoxCollider box = run[i].platform.GetComponent<BoxCollider>();
                Vector3 local = run[i].platform.transform.InverseTransformPoint(player) - box.center;
                if (Mathf.Abs(local.x) <= box.size.x / 2f && Mathf.Abs(local.z) <= box.size.z / 2f)
                {
                    return i;
                }
            }
            return -1;
        }

        // Length of road between the oldest laid piece and the given one, both left out.
        float RoadBehind(int current)
        {
            float length = 0f;
            for (int i = 1; i < current; i++)
            {
                length += Size(run[i].platform).z;
            }
            return length;
        }

        // Turns the road at the turn piece nearest the player, if it allows that side and the direction is not straight
        // on: the pieces laid straight on past it are taken back and the road goes on from its side along the new
        // direction. The offset out is GetTurnOffset after the call.
        public bool UpdateSpawnDirection(Vector3 direction, bool setMoveDirection, bool rightTurn, bool playerAboveTurn, out Vector3 turnOffset)
        {
            int index = NearestTurn();
            if (straightTri || !playerAboveTurn || index < 0 || Vector3.Dot(Flat(direction), spawnDirection) > 0.99f)
            {
                turnOffset = GetTurnOffset();
                return false;
            }
            PlatformObject turn = run[index].platform;
            if (turn == passedTurn || !(rightTurn ? turn.rightTurn : turn.leftTurn))
            {
                turnOffset = GetTurnOffset();
                return false;
            }
            while (run.Count > index + 1)
            {
                Recycle(run.Count - 1);
            }
            spawnDirection = Flat(direction);
            roadOffset = turn.transform.position - holder.position;
            spawnOffset = roadOffset + spawnDirection * (Extent(turn, spawnDirection) / 2f);
            passedTurn = turn;
            if (setMoveDirection)
            {
                moveDirection = spawnDirection;
            }
            SpawnObjectRun(true);
            turnOffset = GetTurnOffset();
            return true;
        }

        // Same turn; the offset out is signed along the new right.
        public bool UpdateSpawnDirection(Vector3 direction, bool setMoveDirection, bool rightTurn, bool playerAboveTurn, out float turnOffset)
        {
            Vector3 offset;
            bool turned = UpdateSpawnDirection(direction, setMoveDirection, rightTurn, playerAboveTurn, out offset);
            turnOffset = Vector3.Dot(offset, Vector3.Cross(Vector3.up, spawnDirection));
            return turned;
        }

        // Sideways offset, flat, from the player to the centre line of the road being laid.
        public Vector3 GetTurnOffset()
        {
            Vector3 offset = holder.position + roadOffset - PlayerPosition();
            offset.y = 0f;
            return offset - spawnDirection * Vector3.Dot(offset, spawnDirection);
        }

        public void SetMoveDirection(Vector3 direction)
        {
            moveDirection = direction;
        }

        // The player moves by distance along the move direction: every laid object moves the other way, and the road
        // is kept laid ahead of the player and taken back behind.
        public void MoveObjects(float distance)
        {
            holder.position -= moveDirection * distance;
            KeepRun();
        }

        void Lay(PlatformObject prefab, bool withObstacle)
        {
            Piece piece = new Piece();
            piece.prefab = prefab;
            piece.platform = Take(prefab, platformPool);
            Transform t = piece.platform.transform;
            t.parent = holder;
            t.rotation = Quaternion.LookRotation(spawnDirection);
            float length = Extent(piece.platform, spawnDirection);
            t.position = holder.position + spawnOffset + spawnDirection * (length / 2f);
            spawnOffset += spawnDirection * length;
            if (withObstacle && obstacles.Length > 0 && !piece.platform.leftTurn && !piece.platform.rightTurn)
            {
                piece.obstaclePrefab = obstacles[Random.Range(0, obstacles.Length)];
                piece.obstacle = Take(piece.obstaclePrefab, obstaclePool);
                piece.obstacle.Orient(piece.platform, t.position, t.rotation);
            }
            run.Add(piece);
        }

        void Recycle(int index)
        {
            Piece piece = run[index];
            run.RemoveAt(index);
            if (piece.obstacle)
            {
                piece.obstacle.CollidableDeactivation();
                piece.obstacle.transform.parent = holder;
                Give(piece.obstaclePrefab, piece.obstacle, obstaclePool);
            }
            if (piece.platform == passedTurn)
            {
                passedTurn = null;
            }
            piece.platform.gameObject.SetActive(false);
            Give(piece.prefab, piece.platform, platformPool);
        }

        T Take<T>(T prefab, Dictionary<T, List<T>> pool) where T : Component
        {
            List<T> free;
            if (pool.TryGetValue(prefab, out free) && free.Count > 0)
            {
                T item = free[free.Count - 1];
                free.RemoveAt(free.Count - 1);
                item.gameObject.SetActive(true);
                return item;
            }
            return Instantiate(prefab, holder);
        }

        static void Give<T>(T prefab, T item, Dictionary<T, List<T>> pool)
        {
            if (!pool.ContainsKey(prefab))
            {
                pool[prefab] = new List<T>();
            }
            pool[prefab].Add(item);
        }

        // The last piece is a turn-only piece where the player has not turned yet.
        bool WaitingForTurn()
        {
            return run.Count > 0 && !run[run.Count - 1].platform.straight && run[run.Count - 1].platform != passedTurn;
        }

        int NearestTurn()
        {
            Vector3 player = PlayerPosition();
            int nearest = -1;
            float best = float.MaxValue;
            for (int i = 0; i < run.Count; i++)
            {
                PlatformObject platform = run[i].platform;
                float distance = Vector3.Distance(platform.transform.position, player);
                if ((platform.leftTurn || platform.rightTurn) && distance < best && distance <= Reach(platform))
                {
                    nearest = i;
                    best = distance;
                }
            }
            return nearest;
        }

        Vector3 PlayerPosition()
        {
            if (CarController.instance)
            {
                return CarController.instance.transform.position;
            }
            if (CarPlayerController.instance)
            {
                return CarPlayerController.instance.transform.position;
            }
            return transform.position;
        }

        // World width (x) and length (z) of a piece, from its BoxCollider and scale.
        static Vector3 Size(PlatformObject platform)
        {
            Vector3 size = platform.GetComponent<BoxCollider>().size;
            Vector3 scale = platform.transform.localScale;
            return new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z);
        }

        static float Extent(PlatformObject platform, Vector3 direction)
        {
            Vector3 size = Size(platform);
            Transform t = platform.transform;
            return Mathf.Abs(Vector3.Dot(direction, t.right)) * size.x + Mathf.Abs(Vector3.Dot(direction, t.forward)) * size.z;
        }

        static float Reach(PlatformObject platform)
        {
            Vector3 size = Size(platform);
            return Mathf.Max(size.x, size.z);
        }

        static Vector3 Flat(Vector3 direction)
        {
            direction.y = 0f;
            return direction.normalized;
        }
    }
}
