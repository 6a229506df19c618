/*
 * Holds the chosen game mode, which starts as TaskMode, and the PlayerPrefs key that GameData
 * saves and reads it under.
 */
using UnityEngine;

public class GameModeController
{
    private GameModeType carGameModeType = GameModeType.TaskMode;

    public string gameModeSaveString = "GameModeController_GameModeType";

    public GameModeType CarGameModeType 
    {  
        get { return carGameModeType; }  
        set { carGameModeType = value; }  
    }
}
