/*
 * Reports its direction to the owning traffic light whenever a collider on the Player layer
 * enters.
 */
using UnityEngine;

public class TrafficLightTrigger : MonoBehaviour { 
    public TrafficLightType trafficLightTriggedDirection;

    private TrafficLights trafficLights;

    public void Init(TrafficLights trafficlight)
    {
        // This must run before any trigger fires, and TrafficLights calls it in Start; until then
        // the light reference is null.
        this.trafficLights = trafficlight;
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            trafficLights.TriggedDirection(trafficLightTriggedDirection);
        }
    }
}
