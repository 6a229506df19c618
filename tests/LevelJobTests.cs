using System.Linq;
using InfiniteRunner.InfiniteObjects;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A level as the player meets it: the host's 1280x720 screen and no finger left down by an earlier test.
public static class Level
{
    public static CarPlayerController Load(string scene = "Level_07")
    {
        Play.Load(scene);
        return CarPlayerController.instance;
    }

    // A fresh install in the level, the start button pressed.
    public static CarPlayerController Start()
    {
        Play.Fresh();
        CarPlayerController car = Load();
        Play.Do("click StartButton", "frames 10");
        return car;
    }

    // The endless-runner car in GameTest from the app cover, the phone held level, the level's
    // Start button pressed; free mode, so no task ends the round.
    public static CarController Runner()
    {
        Play.Fresh();
        GameData.Instance().gameModeController.CarGameModeType = GameModeType.FreeMode;
        Program.Start(Play.data, "AppCover");
        Play.Do("tilt 0", "click PlayButton", "frames 130", "click StartButton");
        return CarController.instance;
    }

    // The player's car put somewhere by the game's own reset call (it stops there).
    public static void Put(CarPlayerController car, float x, float z, float heading = 0)
    {
        car.TriggedResetPositionTrigger(new Vector3(x, 0, z), Quaternion.Euler(0, heading, 0));
    }

    // The first crossing, 200 to 500 m down the road: the one the navigation announces.
    public static RoadCrossing Crossing()
    {
        return Object.FindObjectsOfType<RoadCrossing>().First(c => c.transform.position.z == 350);
    }

    public static string Text(string name)
    {
        return Play.Go(name).GetComponent<Text>().text;
    }

    public static bool Shown(string name)
    {
        return Play.Go(name).activeInHierarchy;
    }
}

public class LevelJobTests
{
    [Fact]
    public void LevelStart_CurrentCarDrivesItselfUntilStart()
    {
        Play.Fresh();
        GameData.Instance().vehicleDataManager.CurrentVehicle = VehiclesEnum.Car3;
        CarPlayerController car = Level.Load();
        Assert.Equal("Car3(Clone)", car.name);
        Assert.True(Vector3.Distance(car.transform.position, new Vector3(4, 0, 5)) < 0.1f);

        // Off its lane on the menu, the car steers back to the lane's waypoints by itself.
        Level.Put(car, 2, 6);
        Play.Do("frames 120");
        Assert.True(car.transform.position.x > 3 && car.transform.position.z > 10);
        Assert.False(CarGameManager.instance.IsGameActive());
        Assert.Contains("GameStart/StartButton", Play.Screen());

        Play.Do("click StartButton", "frames 30");
        string screen = Play.Screen();
        Assert.Contains("InGamePanel/PauseButton", screen);
        Assert.DoesNotContain("StartButton", screen);
        Assert.True(CarGameManager.instance.IsGameActive());
        Assert.False(car.GetComponent<CarPlayerAIController>().enabled);
    }

    [Fact]
    public void Driving_PedalBrakeAndWheelDriveTheCar()
    {
        CarPlayerController car = Level.Start();
        RCC_CarControllerV3 rcc = car.GetComponent<RCC_CarControllerV3>();
        Play.Do("touch 1088 192 1", "frames 60");
        Assert.Equal(0.7f, rcc.gasInput);
        DashBoardManager dashboard = Play.Find<DashBoardManager>();
        Assert.InRange(dashboard.carSpeed.transform.eulerAngles.z, 89 - 0.75f * rcc.speed, 91 - 0.75f * rcc.speed);
        Assert.Matches("^[1-9][0-9]*M$", Level.Text("Mileage"));
        Assert.Equal("1 S", Level.Text("UseTime"));
        Play.Do("release 1", "touch 944 144", "frames 5");
        Assert.True(car.transform.Find("BrakeLight").gameObject.activeSelf);
        Assert.Equal(1, rcc.handbrakeInput);
        Assert.Equal(0, rcc.gasInput);
        Play.Do("release", "frames 1");
        Assert.False(car.transform.Find("BrakeLight").gameObject.activeSelf);

        // A quarter turn of the wheel (of its 540 degrees) steers right; let go, it springs back.
        Play.Do("touch 240 380", "drag 380 240");
        Assert.Equal(90f / 540, rcc.steerInput, 3);
        Play.Do("release", "frames 30");
        Assert.Equal(0, rcc.steerInput);

        // Pedal pressed and let go, then on to the garage: a swipe there from the pedal's place turns the camera.
        Play.Do("touch 1088 192 1", "frames 30", "release 1", "frames 30", "click PauseButton", "click MainMenuButton", "frames 140");
        ChoiseCarCamera camera = Play.Find<ChoiseCarCamera>();
        float x = camera.x;
        Play.Do("touch 1088 192", "drag 1188 192", "release");
        Assert.InRange(camera.x, x + 29, x + 31);
    }

    [Fact]
    public void RoadAwareness_NavigationAheadInTheChosenLanguage()
    {
        Play.Fresh();
        GameData.Instance().systemProperty.Language = SystemLanguage.CN;
        CarPlayerController car = Level.Load();
        Play.Do("click StartButton", "frames 10");
        Assert.Equal("guideboard1", Play.Go("Board").GetComponent<Image>().sprite.name);
        Assert.Matches("^[\u4e00-\u9fff]+$", Level.Text("Hint0"));

        // 120 m before the crossing's exit, which the navigation says to take.
        Level.Crossing().shouldTurnDirection = ShouldTurnDirection.TurnRight;
        Level.Put(car, 4, 230);
        Play.Do("frames 2");
        string screen = Play.Screen();
        Assert.Contains("Navigation/Hint: \"120m\"", screen);
        Assert.Contains("Navigation/RoadTypeImage: image navigation1", screen);
        Assert.Contains("Main Camera: plays notice", screen);
        Play.Do("frames 40");
        Assert.Contains("Navigation: plays navigation_cn2", Play.Screen());
    }

    [Fact]
    public void Crossing_WrongExitTurnsRoadAndFailsTask()
    {
        CarPlayerController car = Level.Start();
        Level.Crossing().shouldTurnDirection = ShouldTurnDirection.GoStraight;
        Assert.DoesNotContain(Object.FindObjectsOfType<PlatformObject>(), p => p.transform.position.x > 100);

        // Into the right exit's trigger, against the navigation.
        Level.Put(car, 11, 350, 90);
        Play.Do("frames 2");
        Assert.Contains(Object.FindObjectsOfType<PlatformObject>(), p => p.transform.position.x > 100);
        Play.Do("frames 90");
        string screen = Play.Screen();
        Assert.Contains("GameOverPanel/Account: \"You did not follow the navigation\"", screen);
        Assert.Contains("TaskOverImage: image task_failed", screen);
    }

    [Fact]
    public void Crossing_ThreeRightExitsInARowNeverRunBackOntoOldRoad()
    {
        CarPlayerController car = Level.Start();
        // This draw lays a crossing right after each of the first two exits: the third exit heads back across the
        // first straight (z 0 to 200), driven before the first exit.
        Random.InitState(14);
        RoadCrossing crossing = Level.Crossing();
        for (int i = 0; i < 3; i++)
        {
            crossing.shouldTurnDirection = ShouldTurnDirection.TurnRight;
            Transform exit = crossing.rightTrigger.transform;
            Level.Put(car, exit.position.x, exit.position.z, exit.eulerAngles.y);
            Play.Do("frames 2");
            Vector3 at = car.transform.position;
            crossing = Object.FindObjectsOfType<RoadCrossing>().Where(c => Vector3.Dot(c.transform.position - at, car.transform.forward) > 20).OrderBy(c => Vector3.Distance(c.transform.position, at)).FirstOrDefault();
        }
        Assert.Equal(270, car.transform.eulerAngles.y, 0);
        Assert.Equal(192, car.transform.position.z, 0);

        // Pedal held over x 0 and on: never thrown onto another road, and at the top speed that does every task.
        RCC_CarControllerV3 rcc = car.GetComponent<RCC_CarControllerV3>();
        Play.Do("touch 1088 192 1", "frames 900");
        Assert.True(car.transform.position.x < -100);
        Assert.Equal(192, car.transform.position.z, 0);
        Assert.Equal(270, car.transform.eulerAngles.y, 0);
        Assert.Equal(168, rcc.speed, 0);
        Assert.True(CarGameManager.instance.IsGameActive());
    }

    [Fact]
    public void Traffic_CarAppearsAheadInItsLaneAndDrives()
    {
        CarPlayerController car = Level.Start();
        Play.Do("frames 120");
        AICarController traffic = Assert.Single(AICarManager.instance.runningAICar);
        Vector3 start = traffic.transform.position;
        Assert.Equal(4, Mathf.Abs(start.x), 1);
        Assert.InRange(start.z - car.transform.position.z, 80, 110);
        Play.Do("frames 60");
        Assert.True(traffic.Driving);
        Assert.True(traffic.transform.position.z > start.z + 2);
    }

    [Fact]
    public void Collision_CostsLifeAndShakes()
    {
        CarPlayerController car = Level.Start();
        Transform camera = Camera.main.transform;
        // Full pedal into the slowing traffic car ahead, about 40 m/s faster than it.
        Play.Do("touch 1088 192 1", "frames 490");
        Assert.True(Level.Shown("Bar0"));
        Assert.False(Level.Shown("Bar1"));
        Assert.Contains(Play.Go("Crash").GetComponentsInChildren<Image>(), i => i.name.StartsWith("CrashMain"));
        Assert.True(car.GetComponentInChildren<CarPlayerParticlesController>().showerParticle.isPlaying);
        Vector3 follow = car.transform.position + car.transform.rotation * new Vector3(0, 3, -7);
        Assert.True(Vector3.Distance(camera.position, follow) > 0.01f);
        Assert.False(Level.Shown("RevivePanel"));
    }

    [Fact]
    public void Pause_FreezesCarsAndResumes()
    {
        CarPlayerController car = Level.Start();
        Play.Do("frames 120", "click PauseButton", "frames 60");
        Assert.Equal(0, Time.timeScale);
        string screen = Play.Screen();
        Assert.Contains("PausePanel/ResumeButton", screen);
        Assert.DoesNotContain("PauseButton: image", screen);
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        AICarController traffic = Assert.Single(AICarManager.instance.runningAICar);
        Assert.False(traffic.Driving);
        Assert.False(traffic.GetComponent<EVP.VehicleAudio>().enabled);

        float z = car.transform.position.z;
        Play.Do("frames 30");
        Assert.Equal(z, car.transform.position.z);
        Play.Do("click ResumeButton", "frames 30");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("InGamePanel/PauseButton", Play.Screen());
        Assert.True(car.transform.position.z > z + 3);
        Assert.True(traffic.Driving);
    }

    [Fact]
    public void TaskMode_CountsDownWarnsAndTimesOut()
    {
        Play.Fresh();
        Level.Load();
        Task task = TaskPanelUIManager.instance.task;
        Assert.Equal(task.distance.ToString(), Level.Text("Distance"));
        Assert.Equal(task.time.ToString(), Level.Text("Time"));
        Assert.Equal(task.award.ToString(), Level.Text("Award"));

        Play.Do("click StartButton", "frames 130");
        Assert.Equal((task.time - 3).ToString(), Level.Text("RemainTime"));
        Assert.True(Play.Go("Progress").GetComponent<Slider>().value > 0);

        // Time passes until 10.5 s are left: the warning sounds and the clock turns red.
        LevelDataManager data = CarGameManager.instance.levelDataManager;
        data.AddUseTime(task.time - 10.5f - data.allTime);
        Play.Do("frames 60");
        Assert.Equal("9", Level.Text("RemainTime"));
        Assert.Contains("Main Camera: plays countdown", Play.Screen());
        Assert.True(Play.Go("TimeImage").GetComponent<Image>().color.g < 0.1f);
        // A pause silences the countdown and a resume brings it back.
        Play.Do("click PauseButton", "frames 1");
        Assert.DoesNotContain("plays countdown", Play.Screen());
        Play.Do("click ResumeButton", "frames 1");
        Assert.Contains("Main Camera: plays countdown", Play.Screen());

        Play.Do("frames 690");
        string screen = Play.Screen();
        Assert.Contains("GameOverPanel/Account: \"Time is up\"", screen);
        Assert.Contains("TaskOverImage: image task_failed", screen);
        Assert.DoesNotContain("InGamePanel", screen);
        Assert.False(Play.Go("NextTaskButton").GetComponent<Button>().interactable);
    }

    [Fact]
    public void Results_SuccessPaysAwardThenNextTaskRestarts()
    {
        CarPlayerController car = Level.Start();
        Task task = TaskPanelUIManager.instance.task;
        // The task's distance driven in good time.
        Level.Put(car, 4, car.transform.position.z + task.distance + 100);
        Play.Do("frames 120");
        Assert.Equal("task_done", Play.Go("TaskOverImage").GetComponent<Image>().sprite.name);
        Assert.Equal(Vector3.one, Play.Go("TaskOverImage").transform.localScale);
        Assert.Contains("GameOverPanel/Award: \"" + task.award + "\"", Play.Screen());
        int gold = int.Parse(Level.Text("AllGold"));
        Assert.Equal(gold, GameData.Instance().goldSystem.AllGoldCount);
        Assert.True(Play.Go("NextTaskButton").GetComponent<Button>().interactable);

        Play.Do("click NextTaskButton", "frames 30");
        Assert.True(CarGameManager.instance.IsGameActive());
        Assert.True(car.transform.position.z < 10);
        Assert.Equal(gold.ToString(), Level.Text("CoinNumber"));
        string screen = Play.Screen();
        Assert.Contains("InGamePanel/PauseButton", screen);
        Assert.DoesNotContain("GameOverPanel", screen);
    }

    [Fact]
    public void Revive_WithGoldAfterCrash()
    {
        Play.Fresh();
        GameData.Instance().goldSystem.AddGold(100);
        CarPlayerController car = Level.Load();
        // A hit that costs all the life, past the first 4 s in which hits cost nothing.
        Play.Do("click StartButton", "frames 250");
        car.ObstacleCollision(60);
        Play.Do("frames 30");
        Assert.False(CarGameManager.instance.IsGameActive());
        Assert.False(Level.Shown("RevivePanel"));
        Play.Do("frames 40");
        Assert.True(Play.Go("TimeSlider").GetComponent<Slider>().value > 0);

        Play.Do("click ReviveGoldButton", "frames 10");
        Assert.Equal(50, GameData.Instance().goldSystem.AllGoldCount);
        Assert.Equal("50", Level.Text("CoinNumber"));
        Assert.True(CarGameManager.instance.IsGameActive());
        Assert.True(Level.Shown("Bar4"));
        Assert.Contains("InGamePanel/PauseButton", Play.Screen());
        float z = car.transform.position.z;
        Play.Do("frames 30");
        Assert.True(car.transform.position.z > z);
    }

    [Fact]
    public void HomeFromPause_RestartsRoundUnpaused()
    {
        CarPlayerController car = Level.Start();
        Play.Do("frames 300");
        Assert.NotEmpty(AICarManager.instance.runningAICar);
        Play.Do("click PauseButton", "click HomeButton", "frames 30");
        Assert.Equal(1, Time.timeScale);
        Assert.True(CarGameManager.instance.IsGameActive());
        Assert.False(CarGameManager.instance.IsGamePaused());
        Assert.Empty(AICarManager.instance.runningAICar);
        Assert.InRange(car.transform.position.z, 5, 15);
        Assert.True(CarGameManager.instance.levelDataManager.allTime < 1);
    }

    [Fact]
    public void Sound_ButtonsLoopingCountdownAndTwoSources()
    {
        Level.Start();
        Assert.Contains("Canvas: plays button", Play.Screen());
        Task task = TaskPanelUIManager.instance.task;
        LevelDataManager data = CarGameManager.instance.levelDataManager;
        data.AddUseTime(task.time - 10.5f - data.allTime);
        Play.Do("frames 90");
        Assert.Contains("Main Camera: plays countdown", Play.Screen());

        // Time up: the game-over and coin sounds play together, one on each camera source.
        data.AddUseTime(20);
        Play.Do("frames 2");
        string screen = Play.Screen();
        Assert.Contains("Main Camera: plays gameover", screen);
        Assert.Contains("Main Camera: plays coin", screen);
        Assert.DoesNotContain("plays countdown", screen);
    }

    [Fact]
    public void RunnerCar_ThrottleTiltTurnAndWallEndsRun()
    {
        CarController car = Level.Runner();
        Transform world = Play.Go("InfiniteObjects").transform;
        Transform rim = car.GetComponentInChildren<CarEngineController>().frontTire[0].GetChild(0);
        Quaternion rimStart = rim.localRotation;

        // Throttle held: the car speeds up and the world comes towards it; a tilt right slides it one lane over.
        Play.Do("touch 1088 192 1", "tilt 0.25", "frames 120", "tilt 0");
        Assert.True(car.CarRunSpeed > 40);
        Assert.True(world.position.z < -20);
        Assert.Equal(-4, world.position.x, 1);
        Assert.NotEqual(rimStart, rim.localRotation);

        // On to the crossing: full tilt turns the car and the road right; a tilt left takes it a lane over.
        Play.Do("frames 838", "tilt 1", "frames 30", "tilt -0.25", "frames 60", "tilt 0");
        Assert.Equal(90, car.transform.eulerAngles.y, 0);
        Assert.True(world.position.x < -30);

        // On down the left lane of the new road until a wall is ahead: the run ends and the revive screen comes.
        for (int i = 0; i < 3000 && CarGameManager.instance.IsGameActive(); i++)
        {
            Play.Do("frames 1");
        }
        Assert.False(CarGameManager.instance.IsGameActive());
        Play.Do("frames 70");
        Assert.Contains("RevivePanel/ReviveGoldButton", Play.Screen());
    }
}
