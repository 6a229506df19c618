/// <summary>
/// TrafficLights draws only the values 0 and 1, so GoStraight and TurnLeft are the lights shown.
/// </summary>
public enum TrafficLightType
{
    GoStraight,
    TurnLeft,
    TurnRight
}
