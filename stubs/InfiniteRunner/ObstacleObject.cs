// Stand-in for the infinite runner kit: an obstacle that the generator places on a road piece.
using UnityEngine;

namespace InfiniteRunner.InfiniteObjects
{
    public class ObstacleObject : MonoBehaviour
    {
        // Height of the pivot above the road, for subclasses that keep the obstacle on the ground.
        public Vector3 pivotOffset;

        // Cleared after the first hit on the player; set again when the obstacle is placed.
        protected bool collideWithPlayer = true;
        protected int platformLayer;
        protected Vector3 startLocalPosition;
        protected Quaternion startLocalRotation;
        protected Vector3 overrideSize;
        protected Vector3 CarDirection;
        protected Vector3 moveVector;
        // Start poses of the cars of a group, for subclasses that hold several.
        protected Vector3[] aiCarsLocalPosition;
        protected Quaternion[] aiCarLocalRoation;

        int playerLayer;

        public virtual void Awake()
        {
            platformLayer = LayerMask.NameToLayer("Platform");
            playerLayer = LayerMask.NameToLayer("Player");
        }

        public virtual void Start()
        {
        }

        // Puts the obstacle on the piece: child of it, at the given world position and rotation.
        public virtual void Orient(PlatformObject parent, Vector3 position, Quaternion rotation)
        {
            transform.parent = parent.GetTransform();
            transform.position = position;
            transform.rotation = rotation;
            collideWithPlayer = true;
        }

        public virtual void OnTriggerEnter(Collider other)
        {
            if (collideWithPlayer && other.gameObject.layer == playerLayer)
            {
                collideWithPlayer = false;
                CarGameManager.instance.ObstacleCollision(this, other.transform.position);
            }
        }

        // Called by the generator when it takes the obstacle back.
        public virtual void CollidableDeactivation()
        {
            gameObject.SetActive(false);
        }

        public void SetParent(Transform parent)
        {
            transform.parent = parent;
        }

        public Transform GetTransform()
        {
            return transform;
        }
    }
}
