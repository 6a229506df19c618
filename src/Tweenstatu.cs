/// <summary>
/// What to do with the revive countdown tween.
/// </summary>
public enum Tweenstatu
{
    Pause,
    Play,
    Kill
}
