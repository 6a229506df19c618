/*
 * When any collider enters this trigger, asks the player controller to turn the car around at a
 * point beside the trigger.
 */
using UnityEngine;

public class RoadTriggerReverse : MonoBehaviour
{
    public ReverseDirection reverseDirection;

    private CarPlayerController carPlayerController;

    // Use this for initialization
    void Start()
    {
        carPlayerController = CarPlayerController.instance;
    }

    void OnTriggerEnter(Collider other)
    {
        // The offset is 10 local units along x in the parent's space: ReverseRight adds and any
        // other value subtracts, so x 3 becomes 13 or -7.
        Vector3 localPos = new Vector3(transform.localPosition.x + 10 * (reverseDirection == ReverseDirection.ReverseRight ? 1 : -1), transform.localPosition.y, transform.localPosition.z);
        Vector3 worldPos = transform.parent.transform.TransformPoint(localPos);
        carPlayerController.ReverseCarRotation(worldPos,transform.rotation);
    }
}
