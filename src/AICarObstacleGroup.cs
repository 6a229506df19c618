/*
 * Groups the AICarObstacle children that are placed together as one obstacle. Awake records each
 * child car's local pose. Orient resets every car and pins the group at its parent's origin, and
 * Update keeps it pinned there.
 */
using System.Runtime;
using InfiniteRunner;
using InfiniteRunner.InfiniteObjects;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class AICarObstacleGroup : ObstacleObject {
    public AICarObstacle[] aiCarObstacles;
    public AICarObstacleGroup() {
        
    }

    public override void Awake() {
        base.Awake();
        // Collected once; only children active at Awake are included.
        aiCarObstacles = GetComponentsInChildren<AICarObstacle>();
        aiCarsLocalPosition = new Vector3[aiCarObstacles.Length];
        aiCarLocalRoation = new Quaternion[aiCarObstacles.Length];
        for (int i = 0; i < aiCarObstacles.Length; i++) {
            aiCarsLocalPosition[i] = aiCarObstacles[i].transform.localPosition;
            aiCarLocalRoation[i] = aiCarObstacles[i].transform.localRotation;
        }
    }

    public override void Start() {
        base.Start();
    }

    public override void Orient(PlatformObject parent, Vector3 position, Quaternion rotation) {
        base.Orient(parent, position, rotation);
        for (int i = 0; i < aiCarObstacles.Length; i++) {
            aiCarObstacles[i].Reset();
        }
        transform.localPosition = Vector3.zero;
    }

    public void Update() {
        // Any drift of the group is undone every frame, so only the child cars move.
        if ((transform.localPosition != Vector3.zero)) {
            transform.localPosition = Vector3.zero;
        }
    }
}
