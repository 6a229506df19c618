using UnityEngine;

/// <summary>
/// Marks a level scene. CarPlayerController.StartGame only looks for one.
/// </summary>
public class LevelTextGameManager : MonoBehaviour
{
}
