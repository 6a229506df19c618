/// <summary>
/// The way a road trigger sends the player; NoneTurn keeps the road straight.
/// </summary>
public enum TurnDirection
{
    TurnLeft,
    TurnRight,
    GoStraight,
    NoneTurn
}
