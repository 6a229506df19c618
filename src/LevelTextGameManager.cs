using UnityEngine;

/// <summary>
/// The level manager CarPlayerController.StartGame looks for: it starts the endless-runner car
/// with the game and hands it the phone's tilt.
/// </summary>
public class LevelTextGameManager : MonoBehaviour
{
    void Start()
    {
        CarController.instance.Init();
        CarGameManager.instance.OnStartGame += CarController.instance.StartGame;
    }

    void Update()
    {
        CarController.instance.InputAccelerationX(Input.acceleration.x);
    }
}
