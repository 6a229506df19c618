/*
 * Coordinates one driving run, and gameActive and gamePaused are the shared state that components
 * check before updating. Awake spawns the chosen player car prefab and takes its RCC controller,
 * audio and autopilot components. Start caches the other singletons and leaves the car on
 * autopilot for the menu. StartGame hands the car to player input and enables AI traffic. GameOver
 * tears down at once, or after the frame through a coroutine that then offers a revive.
 * RestartGame rebuilds the world through the object generator before an optional new start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using InfiniteRunner.InfiniteGenerator;
using InfiniteRunner.Player;
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteObjects;
using EVP;

public class CarGameManager : MonoBehaviour
{
    public delegate void GenericHandler();
    public delegate void PauseHandler(bool paused);

    public event GenericHandler OnPlayerSpawn;
    public event GenericHandler OnStartGame;
    public event PauseHandler OnPauseGame;

    public static CarGameManager instance;

    [HideInInspector]
    public bool gamePaused;
    [HideInInspector]
    public bool gameActive;

    /// <summary>
    /// show debug info and keep player alive all the time
    /// </summary>
    public bool godMode;

    /// <summary>
    /// show tutorial each time game started again
    /// </summary>
    public bool showTutorial;

    bool isStartedGame;
    InfiniteObjectGenerator infiniteObjectGenerator;
    CarPlayerController carPlayerController;
    CarInputController inputController;
    CameraController cameraController;
    GameAudioManager audioManager;
    PowerUpManager powerUpManager;
    public LevelDataManager levelDataManager;

    public TaskPanelUIManager taskPanelUIManager;//任务列表

    

    GameUIManager gameUIManager;

    Transform playerCar;
    public RCC_CarControllerV3 m_VehicleControllerV3;
    public EVP.VehicleAudio m_VehicleAudio;
    CarPlayerAIController m_CarPlayerAIController;
	AICarManager m_aiCarManager;
	public Transform m_createPlayerPoint;
    public Transform[] m_PlayerCars;//头车预制

    PlatformObject currentLightPlatformObject;
    public int PurchaseReviveGoldNumber=50;//复活所花费的金币

    void Awake()
    {
        // instance is set in Awake so other components can read it in their Start.
        instance = this;
        // CurrentVehicle, cast to int, indexes m_PlayerCars and must be within its bounds.
        int i = (int)GameData.Instance().vehicleDataManager.CurrentVehicle;

        playerCar = Instantiate(m_PlayerCars[i], m_createPlayerPoint.position, m_createPlayerPoint.rotation);
        m_VehicleControllerV3 = playerCar.GetComponent<RCC_CarControllerV3>();
        m_VehicleAudio = playerCar.GetComponent<EVP.VehicleAudio>();
        m_CarPlayerAIController = playerCar.GetComponent<CarPlayerAIController>();
        levelDataManager = new LevelDataManager();
    }

    void Start()
    {
        carPlayerController = CarPlayerController.instance;
        infiniteObjectGenerator = InfiniteObjectGenerator.instance;
        inputController = CarInputController.instance;
        cameraController = CameraController.instance;
        gameUIManager = GameUIManager.instance;
        audioManager = GameAudioManager.instance;
        powerUpManager = PowerUpManager.instance;

        carPlayerController.Init();
        m_CarPlayerAIController.enabled = true;
    }

    void Update()
    {
        //don't update when paused
        if (!gameActive || gamePaused) return;
        levelDataManager.AddUseTime(Time.deltaTime);
    }

    #region GAMEPLAY

    public bool IsGameActive()
    {
        return gameActive;
    }

    public bool IsGamePaused()
    {
        return gamePaused;
    }

    /// <summary>
    /// Start game
    /// </summary>
    /// <param name="fromRestart">is start game from restart game</param>
    public void StartGame(bool fromRestart,bool Revive)
    {
        gameActive = true;
        gamePaused = false;

        inputController.StartGame();
        gameUIManager.ShowGameUI(GameUIState.InGame);
        gameUIManager.ShowController();
        gameUIManager.RefrashCoinNumber();


        cameraController.StartGame(fromRestart);
        carPlayerController.StartGame(Revive);
        AICarManager.instance.enabled = true;
        // Once disabled, the autopilot's Update stops writing steering, gas and brake into the
        // car's RCC controller.
        m_CarPlayerAIController.enabled = false;

        if (OnStartGame != null) OnStartGame();
    }

    public void StartGame(bool fromRestart)
    {
        StartGame(fromRestart, false);
    }

    public void BackToMainMenu()
    {
        gameUIManager.HideAll();
        m_CarPlayerAIController.enabled = true;
        carPlayerController.BackToMainMenu();
    }

    public void ActivatePowerUp(PowerUpTypes powerUpType, bool activate)
    {
    }

	public int CoinCollected()
	{
		// Returns the coin multiplier: 2 while DoubleCoin is active, otherwise 1.
		return powerUpManager.IsPowerUpActive(PowerUpTypes.DoubleCoin) ? 2 : 1;
	}

    public void CoinCollected(int coinValue, bool primaryCoin)
    {
    }


    /// <summary>
    /// Game over
    /// </summary>
    /// <param name="gameOverType"></param>
    /// <param name="waitForFrame"></param>
    public void GameOver(CarGameOverType gameOverType, bool waitForFrame)
    {
        // The engine is killed before the guard below, so even a repeated call stops it.
        m_VehicleControllerV3.KillEngine();
        // A second deferred call after the run has ended returns here, so only one
        // WaitForFrameGameOver coroutine starts; an immediate call still goes through.
        if (!gameActive && waitForFrame) return;

        gameActive = false;

        if (waitForFrame)
        {
            StartCoroutine(WaitForFrameGameOver(gameOverType));
        }
        else
        {
            inputController.GameOver();
            if (carPlayerController && carPlayerController.enabled) carPlayerController.GameOver(gameOverType);

            gameUIManager.GameOver();
            cameraController.GameOver(gameOverType);
        }
    }

    IEnumerator WaitForFrameGameOver(CarGameOverType gameOverType)
    {
        // Pausing first halts components that check IsGamePaused while the coroutine waits. It
        // then reruns GameOver immediately and shows the revive screen one second of scaled time
        // later.
        gamePaused = true;

        yield return new WaitForEndOfFrame();
        GameOver(gameOverType, false);
        yield return new WaitForSeconds(1f);
        gameUIManager.ShowGameUI(GameUIState.Revive);
    }

    public void OnStraightHaveTrafficLight(PlatformObject lightPlatformObject)
    {
        // A platform shows its warning once. HideTrafficLightWarning clears
        // currentLightPlatformObject after 3 seconds so a platform can trigger again. Invoke finds
        // that method by its string name, so renaming it stops the hide. A TrafficLights component
        // is expected under the platform.
        if (currentLightPlatformObject != lightPlatformObject)
        {
            currentLightPlatformObject = lightPlatformObject;
            TrafficLights light = lightPlatformObject.transform.GetComponentInChildren<TrafficLights>();
            TrafficLightType type = light.lightType;
            gameUIManager.ShowTrafficLightWarning(type);
            Invoke("HideTrafficLightWarning", 3f);
        }
    }

    void HideTrafficLightWarning()
    {
        gameUIManager.HideTrafficLightWarning();
        currentLightPlatformObject = null;
    }

    public void RestartGame(bool start)
    {
        // A paused run is first ended as a Quit, with listeners told the pause is over.
        if (gamePaused)
        {
            if (OnPauseGame != null) OnPauseGame(false);
            GameOver(CarGameOverType.Quit, false);
        }

        levelDataManager.ResetValues();
        infiniteObjectGenerator.ResetValues();
        if (carPlayerController) carPlayerController.ResetValues(false);
        cameraController.ResetValues();
        if (AICarManager.instance) AICarManager.instance.Reset();
        

        // With the tutorial flag the startup objects are shown; otherwise a normal run is spawned
        // only when ShowStartupObjects(false) returns false.
        if (showTutorial)
        {
            infiniteObjectGenerator.ShowStartupObjects(true);
        }
        else
        {
            if (!infiniteObjectGenerator.ShowStartupObjects(false))
            {
                infiniteObjectGenerator.SpawnObjectRun(false);
            }
        }
        infiniteObjectGenerator.ReadyFromReset();

        // With start false the world is rebuilt but the run waits for a later StartGame.
        if (start)
            StartGame(true);
        EasyTouchUIControllers.instance.ResetValue();
    }

    public void BackToMainMenu(bool restart)
	{
		//fix the still counting time running issue when back to main after game lose
		if (gamePaused) 
		{
            if (OnPauseGame != null) OnPauseGame(false);
			gamePaused = false;
			GameOver (CarGameOverType.Quit, false);
		}

		if (restart)
			RestartGame (true);

		gameUIManager.ShowGameUI(GameUIState.MainMenu);
	}

	public void BackToNextTask(bool isBack)
	{
		// RestartGame(false) rebuilds the track without starting, so the menu opens on a fresh
		// world.
		if (isBack)
			RestartGame (false);

		gameUIManager.ShowGameUI(GameUIState.MainMenu);
        taskPanelUIManager.Init();//返回主菜单时刷新任务列表
    }


    public void PauseGame(bool pause)
    {
        gameUIManager.ShowGameUI(pause ? GameUIState.Pause : GameUIState.InGame);

        if (audioManager)
            audioManager.PauseSoundEffect(pause);

        if (OnPauseGame != null) OnPauseGame(pause);

        // Disabling the input controller also unsubscribes its touch handlers through its
        // OnDisable.
        inputController.enabled = !pause;
        gamePaused = pause;

        // A timeScale of 0 makes Time.deltaTime zero, so deltaTime-driven updates, scaled
        // WaitForSeconds and Invoke stall until unpause.
        Time.timeScale = pause ? 0 : 1;
    }

	/// <summary>
	/// Works like PauseGame without changing the time scale, and shows the end-of-game screen
	/// instead of the pause screen.
	/// </summary>
	public void TaskOver(bool pause)
	{
		if (audioManager)
			audioManager.PauseSoundEffect(pause);

		if (OnPauseGame != null) OnPauseGame(pause);

		inputController.enabled = !pause;
		gamePaused = pause;

		gameUIManager.ShowGameUI (GameUIState.EndGame);
	}


    public void OnApplicationPause(bool pause)
    {
        // Unity calls this when the app is suspended or resumed. It only notifies listeners during
        // an active, unpaused run and leaves gamePaused unchanged.
        if (gamePaused || !gameActive)
            return;

        if (OnPauseGame != null) OnPauseGame(pause);
    }

    public void ObstacleCollision(ObstacleObject obstacle, Vector3 position)
    {
        // The hit reaches the player only when neither invincibility nor speed increase is active,
        // the revive grace period is over, god mode is off and the run is active.
        if (carPlayerController && !powerUpManager.IsPowerUpActive(PowerUpTypes.Invincibility) && !powerUpManager.IsPowerUpActive(PowerUpTypes.SpeedIncrease) && !carPlayerController.WithinReviveGracePeriod() && !godMode && gameActive)
        {
            carPlayerController.ObstacleCollision(obstacle.GetTransform(), position);
        }
    }
    #endregion

    public void TryRevive()
    {
        // The balance must be strictly greater than the price: with the default 50, holding
        // exactly 50 gold shows the notice panel.
        if (GameData.Instance().goldSystem.AllGoldCount > PurchaseReviveGoldNumber)
            StartCoroutine(Revive(true));
        else
            gameUIManager.GoldNoticePanelShow();
    }
    public void ReviveFree()
    {
        StartCoroutine(Revive(false));
    }

    /// <summary>
    /// Gold is charged first. The camera stays disabled while the player is reset and until the end
    /// of the frame. Power-ups and camera are then reset, and the run restarts as a revive through
    /// StartGame(true, true).
    /// </summary>
    IEnumerator Revive(bool payGold)
    {
        GameUIManager.instance.SetTweenStatu(Tweenstatu.Kill);
        if (payGold)
            GameData.Instance().goldSystem.UseGold(PurchaseReviveGoldNumber);
        m_VehicleControllerV3.StartEngine();
        cameraController.enabled = false;
		carPlayerController.ResetValues (true);
        GameUIManager.instance.SetCarIn(false);
        yield return new WaitForEndOfFrame();

        powerUpManager.ResetValues ();
        cameraController.ResetValues ();
        cameraController.enabled = true;
        AICarManager.instance.isContinue = true;
        EasyTouchUIControllers.instance.ResetValue();
        StartGame (true,true);
    }
}
