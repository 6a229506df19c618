// The level scenes (Level_04..Level_07) and GameTest: the road pieces, the cars, the traffic, the HUD and the touch controls.
using System.Collections.Generic;
using EVP;
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteGenerator;
using InfiniteRunner.InfiniteObjects;
using InfiniteRunner.Player;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    // Road pieces are 16 wide (lanes at x -4 and +4); the road starts at the origin going +z.
    static void Level()
    {
        // Builds the full level and drops the generator it returns; unlike GameTest, no obstacle
        // list is assigned here.
        LevelScene.Make();
    }

    // A level with the test labels, the way to the app cover, and the endless-runner rig, whose LevelTextGameManager
    // starts the runner car with the level's Start button (the rig is made inactive and woken once filled in).
    static void GameTest()
    {
        // Same level as Level, with the generator's obstacle list replaced by a single runner
        // traffic group built by ObstacleGroup.
        InfiniteObjectGenerator generator = LevelScene.Make();
        generator.obstacles = new ObstacleObject[] { LevelScene.ObstacleGroup() };

        // Looks the canvas up by the name Hud gave it inside Make, so this must run after Make and
        // the name must stay "Canvas".
        GameObject canvas = GameObject.Find("Canvas");
        Build.Text("GameUITest", canvas).gameObject.AddComponent<GameUITest>();
        // Passing null means Btn adds no listener; the only click handler is the one attached on
        // the next line.
        Button toAppCover = LevelScene.Btn("AppCoverButton", canvas, null);
        toAppCover.onClick.AddPersistentListener(toAppCover.gameObject.AddComponent<Game2AppCoverTest>().onClick);

        GameObject runner = Build.Go("Runner");
        runner.AddComponent<LevelTextGameManager>();
        // Components added to an inactive object, or under it, do not get Awake until it is
        // activated, so every field set below is in place by then.
        runner.SetActive(false);
        CarController car = Build.Add<CarController>("RunnerCar", runner);
        // Middle of the 16-wide road (between the lanes at -4 and +4), 30 along it.
        car.transform.position = new Vector3(0, 0, 30);
        // Kinematic, gravity-free Player-layer box 2 x 1.5 x 4 with its bottom at y 0.25 (centre y
        // 1, half-height 0.75).
        LevelScene.Body(car.gameObject, "Player", new Vector3(0, 1, 0), new Vector3(2, 1.5f, 4), false).isKinematic = true;
        // Eleven models, matching the eleven player cars Make gives the CarGameManager.
        car.CarModels = new Transform[11];
        for (int i = 0; i < car.CarModels.Length; i++)
        {
            car.CarModels[i] = LevelScene.RunnerModel("RunnerModel" + i);
        }
        car.coinCollectionParticleSystem = LevelScene.Particles("CoinParticles", car.gameObject);
        car.secondaryCoinCollectionParticleSystem = LevelScene.Particles("SecondaryCoinParticles", car.gameObject);
        car.collisionParticleSystem = LevelScene.Particles("CollisionParticles", car.gameObject);
        car.groundCollisionParticleSystem = LevelScene.Particles("GroundParticles", car.gameObject);
        // Three systems in the order DoubleCoin, Invincibility, SpeedIncrease (see
        // PowerUpParticles).
        car.powerUpParticleSystem = LevelScene.PowerUpParticles(car.gameObject);
        // The same screen places as the pedal and the brake.
        Build.Add<EasyButton>("ThrottleButton", runner).rect = new Rect(1040, 96, 96, 192);
        // x 896..992, y 96..192 lies inside the brake's area of about x 886..1002, y 86..202.
        Build.Add<EasyButton>("BrakeButton", runner).rect = new Rect(896, 96, 96, 96);
        Build.Add<CameraMove>("CameraMove", runner).gameObject.SetActive(false);

        // A turn piece of its own with the runner's turn trigger, beside the road.
        PlatformObject turn = LevelScene.Piece(Build.Go("TurnPlatform", runner), 16, 16);
        // The road spans x -8..8, so a 16 x 16 piece centred at x 60 (x 52..68) sits well clear of
        // it, level with the runner car's z 30.
        turn.transform.position = new Vector3(60, 0, 30);
        // Marked as a turn-only piece that allows both left and right.
        turn.straight = false;
        turn.leftTurn = true;
        turn.rightTurn = true;
        CarTurnTrigger.TurnTrigger turnTrigger = Build.Add<CarTurnTrigger.TurnTrigger>("TurnTrigger", turn.gameObject);
        // Kinematic so physics never moves the trigger off the piece.
        turnTrigger.GetComponent<Rigidbody>().isKinematic = true;
        BoxCollider turnBox = turnTrigger.GetComponent<BoxCollider>();
        turnBox.isTrigger = true;
        turnBox.center = new Vector3(0, 1, 0);
        // Spans the piece's full 16 width, 2 deep, from y 0 to 2.
        turnBox.size = new Vector3(16, 2, 2);
        // Wakes the runner and everything under it now that every field is filled in.
        runner.SetActive(true);
    }

    /// <summary>
    /// Helpers that create the level's objects; Make is the entry point, and the rest are also used
    /// by GameTest to build its runner rig.
    /// </summary>
    static class LevelScene
    {
        /// <summary>
        /// Order matters: TouchControls must run before Hud, because Hud finds
        /// "EasyTouchUIControllers" by name, and Hud must run before the game manager, which takes
        /// its TaskPanelUIManager from the returned canvas.
        /// </summary>
        public static InfiniteObjectGenerator Make()
        {
            // The camera's far plane sets where traffic appears: 80 to 110 ahead of the player.
            Camera camera = Build.Add<Camera>("Main Camera");
            // The MainCamera tag is what Camera.main looks up.
            camera.gameObject.tag = "MainCamera";
            camera.farClipPlane = 100;
            camera.gameObject.AddComponent<CameraController>();
            // Two separate AudioSources are added to the camera object.
            camera.gameObject.AddComponent<AudioSource>();
            camera.gameObject.AddComponent<AudioSource>();

            Build.Add<EasyTouch>("EasyTouch");
            TouchControls();
            GameObject canvas = Hud();

            InfiniteObjectGenerator generator = Build.Add<InfiniteObjectGenerator>("InfiniteObjectGenerator");
            PlatformObject straight = StraightRoad();
            PlatformObject crossing = CrossingRoad(false);
            // The bridge variant is not among the startup pieces; it appears only in the later
            // list.
            generator.startupPlatforms = new PlatformObject[] { straight, crossing };
            // The straight prefab is listed twice and the plain crossing prefab is the same object
            // used for startup.
            generator.platforms = new PlatformObject[] { straight, straight, crossing, CrossingRoad(true) };
            generator.horizonDistance = 500;
            generator.slotDistance = 4;
            Transform spawn = Build.Go("SpawnPoint").transform;
            // x 4 is the right lane's centre; z 5 is just past the road's start at the origin.
            spawn.position = new Vector3(4, 0, 5);

            // The game manager spawns the car, whose input reads the wheel made above.
            GameObject manager = Build.Go("GameManager");
            CarGameManager game = manager.AddComponent<CarGameManager>();
            game.m_createPlayerPoint = spawn;
            // Eleven cars, named Car0 to Car10.
            game.m_PlayerCars = new Transform[11];
            for (int i = 0; i < game.m_PlayerCars.Length; i++)
            {
                game.m_PlayerCars[i] = PlayerCar("Car" + i);
            }
            // includeInactive is true so the TaskPanelUIManager is found whether or not its object
            // is active.
            game.taskPanelUIManager = canvas.GetComponentInChildren<TaskPanelUIManager>(true);
            manager.AddComponent<PowerUpManager>();
            GameAudioManager audio = manager.AddComponent<GameAudioManager>();
            audio.CountdownMusic = Build.Clip("countdown");
            audio.coinMusic = Build.Clip("coin");
            audio.gameOver = Build.Clip("gameover");
            audio.noticeMusic = Build.Clip("notice");

            AICarManager traffic = Build.Add<AICarManager>("AICarManager");
            // Three traffic cars, each told its own index 0, 1 or 2.
            traffic.aiCarObjects = new AICarController[3];
            for (int i = 0; i < traffic.aiCarObjects.Length; i++)
            {
                traffic.aiCarObjects[i] = AICar("AICar" + i, i);
            }
            // Starts empty; no car is running when the scene loads.
            traffic.runningAICar = new List<AICarController>();
            // Index 0 holds the left-lane container and index 1 the right, matching the lane each
            // Container call fills.
            traffic.m_AICarContainers = new AICarContainer[] { Container("LeftLaneCar", 0), Container("RightLaneCar", 1) };
            // Cars drive from where they appear (up to 110 ahead) and stop when 150 away.
            traffic.startMoveSquaredDistance = 150 * 150;

            // Floor, water, sand and bullet come last and depend on nothing built above.
            Ground();
            return generator;
        }

        // Wheel, pedal and brake are drawn with OnGUI; on the 1280x720 screen (dpi 96) their touch areas are, in
        // screen coordinates: wheel circle centre (240, 240) radius 144, pedal x 1040..1136 y 96..288, brake about
        // x 886..1002 y 86..202.
        static void TouchControls()
        {
            // The wheel, pedal and brake are children of this object and are linked back to it at
            // the end.
            EasyTouchUIControllers controls = Build.Add<EasyTouchUIControllers>("EasyTouchUIControllers");
            MyCarWheel wheel = Build.Add<MyCarWheel>("Wheel", controls.gameObject);
            // A blank 64 x 64 texture, named, stands in the wheel's image slot.
            wheel.currentTexture = new Texture2D(64, 64) { name = "wheel" };
            // Together with pointx and pointy, these values produce the wheel circle given in the
            // comment above.
            wheel.wheelRadius = 0.5f;
            wheel.pointx = 1.25f;
            wheel.pointy = 1.25f;
            wheel.SteerWheel = Build.Go("SteerWheel", wheel.gameObject).transform;
            MyPadelDrag pedal = Build.Add<MyPadelDrag>("Padel", controls.gameObject);
            pedal.padelTexture = new Texture2D(32, 64) { name = "pedal" };
            pedal.pointx = 1;
            pedal.pointy = 1;
            // The pedal's height of 1 and its position give the tall pedal area of x 1040..1136, y
            // 96..288.
            pedal.height = 1;
            MyCarBrake brake = Build.Add<MyCarBrake>("Brake", controls.gameObject);
            brake.brakeCurrentTexture = new Texture2D(64, 64) { name = "brake" };
            brake.pointx = 1.75f;
            brake.pointy = 0.75f;
            // Square 0.5 by 0.5, which gives the brake's area of about 116 pixels on a side.
            brake.brakeWidth = 0.5f;
            brake.brakeHeight = 0.5f;
            controls.m_CarWheel = wheel;
            controls.m_PadelDrag = pedal;
            // The controller is linked to all three only after each one has been configured.
            controls.m_CarBrake = brake;
        }

        static GameObject Hud()
        {
            GameObject canvas = Build.Go("Canvas");
            // The AudioSource sits on the same object as the ButtonAudioManager, which is given
            // the button click clip.
            canvas.AddComponent<AudioSource>();
            ButtonAudioManager buttonAudio = canvas.AddComponent<ButtonAudioManager>();
            buttonAudio.button = Build.Clip("button");
            GameUIManager ui = canvas.AddComponent<GameUIManager>();
            UIManager uiManager = canvas.AddComponent<UIManager>();
            // UIManager reaches the game UI through this link; the home button below calls
            // uiManager.ShowMainMenu.
            uiManager.m_GameUIManager = ui;
            // Holds the logo, coin, start and task objects, each assigned as it is built below.
            XQBuildPlayerManager build = canvas.AddComponent<XQBuildPlayerManager>();

            build.logoObject = Build.Image("Logo", canvas, "logo").gameObject;
            build.coinObject = Build.Image("Coin", canvas, "coin").gameObject;
            // The coin count text is a child of the coin image, so the two show and hide together.
            ui.txt_CoinNumber = Build.Text("CoinNumber", build.coinObject);
            Text fps = Build.Text("FPS", canvas);
            // The FPS component writes into the Text on its own object.
            fps.gameObject.AddComponent<ShowFPSInfo>().tvFpsInfo = fps;

            // Panels start hidden; XQBuildPlayerManager shows the game build's start and task panels.
            ui.mainMainPanel = Panel("MainMenuPanel", canvas);
            // The countdown text lives inside the main menu panel and is handed to the
            // CountDownLayer on that panel.
            ui.mainMainPanel.AddComponent<CountDownLayer>().text = Build.Text("CountDown", ui.mainMainPanel);
            // Built with Build.Go rather than Panel, so unlike its _APP counterpart it is not
            // deactivated here.
            build.GameStart_Game = Build.Go("GameStart", canvas);
            GameStartUIManager start = build.GameStart_Game.AddComponent<GameStartUIManager>();
            // The start button calls the GameStartUIManager on its parent directly, through a
            // persistent listener.
            Btn("StartButton", build.GameStart_Game, start.OnStartGame);
            build.GameStart_APP = Panel("GameStart_APP", canvas);
            // The app variant's start button goes through UGUIClickEventReceiver with the
            // StartGame type instead.
            ClickButton("StartGameButton", build.GameStart_APP, ButtonClickType.StartGame);

            // The task card on the menu, and its progress bar in the game.
            build.TaskPanel_Game = Build.Go("TaskPanel", canvas);
            TaskPanelUIManager task = build.TaskPanel_Game.AddComponent<TaskPanelUIManager>();
            task.distanceText = Build.Text("Distance", build.TaskPanel_Game);
            task.timeText = Build.Text("Time", build.TaskPanel_Game);
            task.awardText = Build.Text("Award", build.TaskPanel_Game);
            Btn("BackButton", build.TaskPanel_Game, task.OnBackClick);
            // Only the empty panel is made for the app variant of the task card.
            build.TaskPanel_APP = Panel("TaskPanel_APP", canvas);

            // Not built with Panel, so this method does not hide the in-game panel.
            ui.inGamePanel = Build.Go("InGamePanel", canvas);
            ClickButton("PauseButton", ui.inGamePanel, ButtonClickType.Pause);
            ui.txt_ShowUseTime = Build.Text("UseTime", ui.inGamePanel);
            ui.txt_Mileage = Build.Text("Mileage", ui.inGamePanel);
            ui.txt_ShowTrafficLight = Build.Text("TrafficLightWarning", ui.inGamePanel);
            task.jindu = Build.Go("Jindu", ui.inGamePanel);
            // The slider, remaining-time text and time image all hang under Jindu, inside the
            // in-game panel.
            task.slider = Build.Slider("Progress", task.jindu);
            task.remainTimeText = Build.Text("RemainTime", task.jindu);
            task.timeImage = Build.Image("TimeImage", task.jindu);

            DashBoardManager dashboard = Build.Add<DashBoardManager>("Dashboard", ui.inGamePanel);
            dashboard.carSpeed = Build.Add<DashBoardPointer>("SpeedNeedle", dashboard.gameObject);
            dashboard.rotateSpeed = Build.Add<DashBoardPointer>("RpmNeedle", dashboard.gameObject);
            // Only the RPM needle gets an end value; the speed needle keeps its default.
            dashboard.rotateSpeed.endValue = 8000;
            ui.dashboardInputs = Build.Add<RCC_DashboardInputs>("DashboardInputs", ui.inGamePanel);

            CarMaintainUIController life = Build.Add<CarMaintainUIController>("Maintain", ui.inGamePanel);
            life.mainTainIcon = Build.Image("Icon", life.gameObject, "maintain");
            // Five bar images, Bar0 to Bar4, all using the maintain_bar sprite.
            life.mainTainItems = new Image[5];
            for (int i = 0; i < 5; i++)
            {
                life.mainTainItems[i] = Build.Image("Bar" + i, life.gameObject, "maintain_bar");
            }
            life.ca = Color.green;
            // Red 1, green 1, blue 0 gives yellow, the middle of the green-yellow-red set.
            life.cb = new Color(1, 1, 0);
            life.cc = Color.red;

            CrashUIManager crash = Build.Add<CrashUIManager>("Crash", ui.inGamePanel);
            crash.m_CrashMainUIImages = new Image[3];
            crash.m_CrashOtherUIImages = new Image[3];
            // Three pairs, each using the sprite whose name ends in the same index, crash_main0..2
            // and crash_other0..2.
            for (int i = 0; i < 3; i++)
            {
                crash.m_CrashMainUIImages[i] = Build.Image("CrashMain" + i, crash.gameObject, "crash_main" + i);
                crash.m_CrashOtherUIImages[i] = Build.Image("CrashOther" + i, crash.gameObject, "crash_other" + i);
            }
            // Crash and revive each get their own new linear curve object; they do not share one.
            crash.animationCurve = Linear();

            GameObject navigation = Build.Go("Navigation", ui.inGamePanel);
            navigation.AddComponent<Image>();
            navigation.AddComponent<AudioSource>();
            ui.navigationUIManager = navigation.AddComponent<NavigationUIManager>();
            ui.navigationUIManager.navigationRoadTypeImage = Build.Image("RoadTypeImage", navigation);
            ui.navigationUIManager.hint = Build.Text("Hint", navigation);
            // Eleven direction sprites and twelve road-type sprites.
            ui.navigationUIManager.roadDirectionTypeSprites = Build.Sprites("navigation", 11);
            ui.navigationUIManager.roadTypeSprites = Build.Sprites("roadtype", 12);
            // Each language gets six clips (see Clips), for example navigation_cn0 to
            // navigation_cn5.
            ui.navigationUIManager.CNaudioClips = Clips("navigation_cn");
            ui.navigationUIManager.ENaudioClips = Clips("navigation_en");
            ui.navigationUIManager.JPaudioClips = Clips("navigation_jp");
            ui.navigationUIManager.KORaudioClips = Clips("navigation_kor");

            ui.guideboardUIManager = Build.Add<GuideboardUIManager>("Guideboard", ui.inGamePanel);
            ui.guideboardUIManager.guideboardImage = Build.Image("Board", ui.guideboardUIManager.gameObject);
            // Three board sprites and five hint texts.
            ui.guideboardUIManager.guideboard = Build.Sprites("guideboard", 3);
            ui.guideboardUIManager.hint = new Text[5];
            for (int i = 0; i < 5; i++)
            {
                ui.guideboardUIManager.hint[i] = Build.Text("Hint" + i, ui.guideboardUIManager.gameObject);
            }

            ui.pausePanel = Panel("PausePanel", canvas);
            ClickButton("ResumeButton", ui.pausePanel, ButtonClickType.Resume);
            ClickButton("RestartButton", ui.pausePanel, ButtonClickType.Restart);
            ClickButton("MainMenuButton", ui.pausePanel, ButtonClickType.MainMenu);
            // The home button calls UIManager directly, while the other pause buttons go through
            // click types.
            Btn("HomeButton", ui.pausePanel, uiManager.ShowMainMenu);

            ui.gameoverPanel = Panel("GameOverPanel", canvas);
            GameOverLayer over = ui.gameoverPanel.AddComponent<GameOverLayer>();
            over.taskPanelUIManager = task;
            // The task manager and the game-over layer reference each other.
            task.gameOverLayer = over;
            over.UI_Txt_score = Build.Text("Score", ui.gameoverPanel);
            over.UI_Txt_timeGold = Build.Text("TimeGold", ui.gameoverPanel);
            over.UI_Txt_distanceGold = Build.Text("DistanceGold", ui.gameoverPanel);
            over.UI_Text_award = Build.Text("Award", ui.gameoverPanel);
            over.UI_Txt_allGold = Build.Text("AllGold", ui.gameoverPanel);
            over.accountTextlocalize = Build.Text("Account", ui.gameoverPanel).gameObject.AddComponent<UILocalize>();
            over.taskOverImage = Build.Image("TaskOverImage", ui.gameoverPanel);
            // Index 0 is the failed sprite and index 1 the done sprite.
            over.imageState = new Sprite[] { Build.Sprite("task_failed"), Build.Sprite("task_done") };
            // Kept in a field, unlike the other game-over buttons, so the layer can reach it
            // later.
            over.nextTaskButton = ClickButton("NextTaskButton", ui.gameoverPanel, ButtonClickType.NextTask);
            Btn("ShareButton", ui.gameoverPanel, over.onClickShare);
            ClickButton("RestartButton", ui.gameoverPanel, ButtonClickType.Restart);
            ClickButton("MainMenuButton", ui.gameoverPanel, ButtonClickType.MainMenu);
            ClickButton("ChoiseCarButton", ui.gameoverPanel, ButtonClickType.ChoiseCar);
            ui.gameoverAPPPanel = Panel("GameOverAPPPanel", canvas);

            ui.revivePanel = Panel("RevivePanel", canvas);
            ReviveUIManager revive = ui.revivePanel.AddComponent<ReviveUIManager>();
            revive.myAnimationCurve = Linear();
            revive.time_Slider = Build.Slider("TimeSlider", ui.revivePanel);
            revive.m_WinVedio = Build.Go("WinVedio", ui.revivePanel);
            Btn("ReviveGoldButton", ui.revivePanel, revive.OnReviveByGold);
            Btn("VideoButton", ui.revivePanel, revive.OnWatchVideo);
            Btn("NoButton", ui.revivePanel, revive.OnNoButton);
            ui.reviveAPPPanel = Panel("ReviveAPPPanel", canvas);
            ClickButton("ReviveButton", ui.reviveAPPPanel, ButtonClickType.Revive);

            ui.goldNoticePanelManager = Panel("GoldNoticePanel", canvas).AddComponent<GoldNoticePanelManager>();
            // The close button calls the hide method of the notice panel it sits on.
            Btn("CloseButton", ui.goldNoticePanelManager.gameObject, ui.goldNoticePanelManager.GoldNoticePanelHide);

            // Found by name, which works only because Make runs TouchControls before Hud.
            ui.playerEasyTouchUIController = GameObject.Find("EasyTouchUIControllers");
            return canvas;
        }

        /// <summary>
        /// Creates an object under parent and deactivates it at once, so every panel built this way
        /// starts hidden.
        /// </summary>
        static GameObject Panel(string name, GameObject parent)
        {
            GameObject panel = Build.Go(name, parent);
            panel.SetActive(false);
            return panel;
        }

        // A button wired in the scene file (a persistent listener), showing a sprite of its own name.
        public static Button Btn(string name, GameObject parent, UnityAction onClick)
        {
            // Null is passed so the listener is added here instead, and only when one is given.
            Button button = Build.Button(name, parent, null);
            // The sprite is looked up by the button's own name, so renaming a button also changes
            // its sprite.
            button.image.sprite = Build.Sprite(name);
            if (onClick != null)
            {
                button.onClick.AddPersistentListener(onClick);
            }
            return button;
        }

        // A game button handled by UGUIClickEventReceiver with its click type.
        static Button ClickButton(string name, GameObject parent, ButtonClickType type)
        {
            // Btn with null adds no listener, so the receiver's OnClick added below is the only
            // persistent one.
            UGUIClickEventReceiver receiver = Btn(name, parent, null).gameObject.AddComponent<UGUIClickEventReceiver>();
            receiver.clickType = type;
            receiver.GetComponent<Button>().onClick.AddPersistentListener(receiver.OnClick);
            return receiver.GetComponent<Button>();
        }

        static AudioClip[] Clips(string name)
        {
            // Always six clips, named name0 to name5.
            AudioClip[] clips = new AudioClip[6];
            for (int i = 0; i < clips.Length; i++)
            {
                clips[i] = Build.Clip(name + i);
            }
            return clips;
        }

        static AnimationCurve Linear()
        {
            // Both keys have in and out tangents of 1, so the curve is the straight line from (0,
            // 0) to (1, 1).
            return new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
        }

        // A road piece: its BoxCollider on the Platform layer gives the generator its size; the top is at y 0.
        public static PlatformObject Piece(GameObject go, float width, float length)
        {
            go.layer = LayerMask.NameToLayer("Platform");
            BoxCollider box = go.AddComponent<BoxCollider>();
            // A 1-high box centred at y -0.5 spans y -1 to 0, and it is centred on the object, so
            // a 200-long piece runs from z -100 to 100.
            box.center = new Vector3(0, -0.5f, 0);
            box.size = new Vector3(width, 1, length);
            return go.AddComponent<PlatformObject>();
        }

        // A trigger box standing on the road (its bottom at the object's place).
        public static GameObject Trigger(string name, GameObject parent, Vector3 position, Vector3 size)
        {
            BoxCollider box = Build.Add<BoxCollider>(name, parent);
            box.transform.localPosition = position;
            // Raising the centre by half the height puts the bottom at the local origin; size (2,
            // 2, 200) gives a box from y 0 to 2.
            box.center = new Vector3(0, size.y / 2, 0);
            box.size = size;
            box.isTrigger = true;
            return box.gameObject;
        }

        public static Rigidbody Body(GameObject go, string layer, Vector3 center, Vector3 size, bool trigger)
        {
            // Both the layer and the box go on the given object itself, not on a child.
            go.layer = LayerMask.NameToLayer(layer);
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.center = center;
            box.size = size;
            box.isTrigger = trigger;
            // A Rigidbody already on the object is reused; otherwise one is added.
            Rigidbody body = go.GetComponent<Rigidbody>() ?? go.AddComponent<Rigidbody>();
            // Gravity is off for every body made here; GameTest and the sand also make theirs
            // kinematic.
            body.useGravity = false;
            return body;
        }

        static PlatformObject StraightRoad()
        {
            GameObject road = Engine.NewPrefab("StraightRoad");
            // Spans x -8..8 and z -100..100.
            PlatformObject piece = Piece(road, 16, 200);
            RoadPlatform platform = road.AddComponent<RoadPlatform>();
            platform.roadType = RoadType.MainStright;
            // x 10 is 2 beyond the right edge at 8.
            Guideboard(road, new Vector3(10, 0, 80));
            // Lanes count from the piece's start at z -100, so the last point at 198 sits at z 98,
            // just inside the far end.
            AICarWayPointManager lanes = Lanes(road, 200, new float[] { 20, 60, 100, 140, 198 });
            // The points at 20 and 90 start cars at waypoint 3 and 4 of each lane, which are 140
            // and 198 along the lane.
            platform.m_CurrentContainerPointManager = ContainerPoints(road, lanes, new float[] { 20, 90 }, new int[] { 3, 4 });

            // Off the left edge a car is turned back onto the road, off the right one it is put back in its lane.
            ReverseShoulder(road, 0, 200);
            // A 2-wide strip just outside the right edge at x 10, covering the whole 200 length.
            RoadResetTrigger reset = Trigger("ResetTrigger", road, new Vector3(10, 0, 0), new Vector3(2, 2, 200)).AddComponent<RoadResetTrigger>();
            reset.positionTransform = Build.Go("ResetPoint", reset.gameObject).transform;
            // Local x -6 from the trigger at x 10 gives x 4, the right lane's centre.
            reset.positionTransform.localPosition = new Vector3(-6, 0, 0);
            return piece;
        }

        // 300 long with an exit to the right at its middle, and on the bridge one to the left as well; the navigation
        // announces it as the car comes.
        static PlatformObject CrossingRoad(bool bridge)
        {
            GameObject road = Engine.NewPrefab(bridge ? "BridgeRoad" : "CrossingRoad");
            // Spans z -150..150.
            PlatformObject piece = Piece(road, 16, 300);
            piece.rightTurn = true;
            piece.leftTurn = bridge;
            RoadPlatform platform = road.AddComponent<RoadPlatform>();
            platform.roadType = bridge ? RoadType.MainQiao : RoadType.MainExit;
            platform.threeHundred = Build.Go("Exit300", road).transform;
            platform.twoHundred = Build.Go("Exit200", road).transform;
            // The three exit markers are created at the piece's origin; no position is set for
            // them.
            platform.oneHundred = Build.Go("Exit100", road).transform;
            // 50 past the piece's start at z -150.
            Guideboard(road, new Vector3(10, 0, -100));
            // The last point at 298 lands at z 148, just before the end at 150.
            AICarWayPointManager lanes = Lanes(road, 300, new float[] { 20, 80, 140, 200, 298 });
            // Points at z -50 and 60 send their cars to waypoints 2 and 4, which are 140 and 298
            // along each lane.
            platform.m_CurrentContainerPointManager = ContainerPoints(road, lanes, new float[] { -50, 60 }, new int[] { 2, 4 });

            // The turn triggers sit on the TurnTrigger layer facing their way out, which the runner car looks for.
            RoadCrossing crossing = road.AddComponent<RoadCrossing>();
            crossing.crossingType = bridge ? CrossingType.Qiao : CrossingType.FreeWayExit;
            // On the bridge the 12-wide box spans x -6..6; on the exit it spans x -8..6, reaching
            // the left edge.
            crossing.centerTrigger = TurnTrigger("CenterTrigger", road, bridge ? 0 : -1, new Vector3(bridge ? 12 : 14, 2, 2), 0);
            // Just past the right edge at x 8, 8 long, turned 90 degrees to face the right-hand
            // exit.
            crossing.rightTrigger = TurnTrigger("RightTrigger", road, 11, new Vector3(2, 2, 8), 90);
            if (bridge)
            {
                // The left shoulder leaves the left exit open.
                crossing.leftTrigger = TurnTrigger("LeftTrigger", road, -11, new Vector3(2, 2, 8), -90);
                // Two 130-long strips cover z -150..-20 and 20..150, leaving x -10 open from z -20
                // to 20, where the left trigger (z -4..4) sits.
                ReverseShoulder(road, -85, 130);
                ReverseShoulder(road, 85, 130);
            }
            else
            {
                // On the plain crossing one strip covers the whole left edge.
                ReverseShoulder(road, 0, 300);
            }

            GameObject light = Build.Go("TrafficLight", road);
            // Beside the road at x 10, 5 up, 20 before the piece's middle.
            light.transform.localPosition = new Vector3(10, 5, -20);
            light.AddComponent<MeshRenderer>();
            TrafficLights lights = light.AddComponent<TrafficLights>();
            // Three 4-wide gates at x -6, 0 and 6, each just 1 deep at z 4.
            lights.LeftTrigger = LightTrigger(road, "LightLeft", -6, TrafficLightType.TurnLeft);
            lights.StraightTrigger = LightTrigger(road, "LightStraight", 0, TrafficLightType.GoStraight);
            lights.RightTrigger = LightTrigger(road, "LightRight", 6, TrafficLightType.TurnRight);
            return piece;
        }

        static GameObject TurnTrigger(string name, GameObject road, float x, Vector3 size, float heading)
        {
            // The position is set inside Trigger; the heading then rotates the box about its own
            // centre.
            GameObject trigger = Trigger(name, road, new Vector3(x, 0, 0), size);
            trigger.AddComponent<RoadTrigger>();
            trigger.layer = LayerMask.NameToLayer("TurnTrigger");
            trigger.transform.localRotation = Quaternion.Euler(0, heading, 0);
            return trigger;
        }

        static void ReverseShoulder(GameObject road, float z, float length)
        {
            // Every shoulder sits at x -10, 2 beyond the left edge, and always uses ReverseRight.
            Trigger("ReverseTrigger", road, new Vector3(-10, 0, z), new Vector3(2, 2, length)).AddComponent<RoadTriggerReverse>().reverseDirection = ReverseDirection.ReverseRight;
        }

        static TrafficLightTrigger LightTrigger(GameObject road, string name, float x, TrafficLightType direction)
        {
            // Each gate is 4 wide, 2 high and 1 deep, 4 ahead of the piece's middle.
            TrafficLightTrigger trigger = Trigger(name, road, new Vector3(x, 0, 4), new Vector3(4, 2, 1)).AddComponent<TrafficLightTrigger>();
            trigger.trafficLightTriggedDirection = direction;
            return trigger;
        }

        // The roadside sign: its texts carry the road names, its face scrolls.
        static void Guideboard(GameObject road, Vector3 position)
        {
            GuideManager sign = Build.Add<GuideManager>("LuPai", road);
            sign.transform.localPosition = position;
            // One text child per name, so the sign always carries these three.
            RoadNameType[] names = { RoadNameType.RoadStraight, RoadNameType.RoadFencha, RoadNameType.RoadLiJaoQiao };
            for (int i = 0; i < names.Length; i++)
            {
                GameObject text = Build.Go("Name" + i, sign.gameObject);
                text.AddComponent<TextMesh>();
                text.AddComponent<RoadNameChange>().roadNameType = names[i];
            }
            GameObject face = Build.Go("Sign", sign.gameObject);
            face.AddComponent<MeshRenderer>();
            face.AddComponent<GuideSignAnimation>();
        }

        // Two lanes of waypoints (at the given distances from the piece's start); each lane's trigger at the start
        // hands a car on to it.
        static AICarWayPointManager Lanes(GameObject road, float length, float[] points)
        {
            AICarWayPointManager manager = Build.Add<AICarWayPointManager>("Lanes", road);
            manager.aiCarRoads = new AICarRoad[2];
            for (int lane = 0; lane < 2; lane++)
            {
                // The lane trigger sits at the piece's start (z -length/2) at x -4 or +4; its
                // centre is moved to (0, 1, 5) on the next line, so it covers the first 10 of the
                // lane, y 0..2.
                AICarRoad way = Trigger("Lane" + lane, manager.gameObject, new Vector3(lane == 0 ? -4 : 4, 0, -length / 2), new Vector3(6, 2, 10)).AddComponent<AICarRoad>();
                way.GetComponent<BoxCollider>().center = new Vector3(0, 1, 5);
                way.aicarWaypoints = new AICarWayPoint[points.Length];
                for (int i = 0; i < points.Length; i++)
                {
                    // Waypoints are children of the lane trigger, so each distance counts from the
                    // piece's start; on the 200 piece, point 198 lands at z 98.
                    way.aicarWaypoints[i] = Trigger("W" + i, way.gameObject, new Vector3(0, 0, points[i]), new Vector3(6, 2, 4)).AddComponent<AICarWayPoint>();
                }
                manager.aiCarRoads[lane] = way;
            }
            return manager;
        }

        // Where traffic is put on the piece; each point starts its cars at the given waypoint of each lane.
        static ContainerPointManager ContainerPoints(GameObject road, AICarWayPointManager lanes, float[] z, int[] next)
        {
            ContainerPointManager manager = Build.Add<ContainerPointManager>("Containers", road);
            manager.m_aicarWaypintManager = lanes;
            manager.containerPoints = new ContainerPoint[z.Length];
            for (int i = 0; i < z.Length; i++)
            {
                ContainerPoint point = Trigger("C" + i, manager.gameObject, new Vector3(0, 0, z[i]), new Vector3(16, 2, 10)).AddComponent<ContainerPoint>();
                // next[i] picks the same waypoint index in both lanes, so it must be below the
                // lanes' point count (5 here).
                point.aiCarWayPoints = new AICarWayPoint[] { lanes.aiCarRoads[0].aicarWaypoints[next[i]], lanes.aiCarRoads[1].aicarWaypoints[next[i]] };
                manager.containerPoints[i] = point;
            }
            return manager;
        }

        // One car in one lane: the slot of the other lane stays empty.
        static AICarContainer Container(string name, int lane)
        {
            AICarContainer container = Engine.NewPrefab(name).AddComponent<AICarContainer>();
            // Two slots indexed by lane; only the given lane's slot is filled and the other stays
            // null.
            container.aiCars = new AICarCreatePoint[2];
            container.aiCars[lane] = Build.Add<AICarCreatePoint>("P" + lane, container.gameObject);
            // Lane 0 sits at x -4 and lane 1 at x +4, the same as the road lanes.
            container.aiCars[lane].transform.localPosition = new Vector3(lane == 0 ? -4 : 4, 0, 0);
            return container;
        }

        // A traffic car; its box stays behind the point its look-ahead ray starts from.
        static AICarController AICar(string name, int index)
        {
            GameObject car = Engine.NewPrefab(name);
            // A 3-long box centred at z -0.6 spans z -2.1..0.9.
            Body(car, "AICar", new Vector3(0, 1, -0.6f), new Vector3(2, 1.5f, 3), false);
            car.AddComponent<VehicleController>();
            car.AddComponent<VehicleAudio>();
            car.AddComponent<RigidbodyPause>();
            car.AddComponent<VehicleToolsAI>();
            AICarController ai = car.AddComponent<AICarController>();
            // The index is the car's position in AICarManager.aiCarObjects.
            ai.localIndex = index;
            ai.m_breakLightTransform = Build.Go("BrakeLight", car).transform;
            return ai;
        }

        static Transform PlayerCar(string name)
        {
            GameObject car = Engine.NewPrefab(name);
            // 4.2 long, slightly longer than the runner car's 4.
            Body(car, "Player", new Vector3(0, 1, 0), new Vector3(2, 1.5f, 4.2f), false);
            // Top speed at the dashboard's full scale.
            car.AddComponent<RCC_CarControllerV3>().maxspeed = 240;
            car.AddComponent<RigidbodyPause>();
            car.AddComponent<VehicleAudio>();
            car.AddComponent<CarEngine>();
            // An empty Body child that carries only a MeshRenderer.
            Build.Add<MeshRenderer>("Body", car);
            CarPlayerController player = car.AddComponent<CarPlayerController>();
            player.carInMirror = Build.Go("CarInMirror", car);
            player.powerUpParticleSystem = PowerUpParticles(car);
            CarInputController input = car.AddComponent<CarInputController>();
            input.t_CarWheel = Build.Go("SteeringWheel", car).transform;
            input.m_brakeLight = Build.Go("BrakeLight", car).transform;
            // The AI controller is added after the input controller on the same car.
            car.AddComponent<CarPlayerAIController>();
            CarPlayerParticlesController particles = Build.Add<CarPlayerParticlesController>("Particles", car);
            particles.showerParticle = Particles("Shower", particles.gameObject);
            particles.sparksParticle = Particles("Sparks", particles.gameObject);
            return car.transform;
        }

        public static ParticleSystem Particles(string name, GameObject parent)
        {
            // Each system is created on a new child named for it.
            return Build.Add<ParticleSystem>(name, parent);
        }

        public static ParticleSystem[] PowerUpParticles(GameObject car)
        {
            GameObject holder = Build.Go("PowerUps", car);
            // Always three, in the order DoubleCoin, Invincibility, SpeedIncrease, which both the
            // player car and the runner car use.
            return new ParticleSystem[] { Particles("DoubleCoin", holder), Particles("Invincibility", holder), Particles("SpeedIncrease", holder) };
        }

        // The endless-runner car's model: body, tyres (each turning a rim) and steering wheel.
        public static Transform RunnerModel(string name)
        {
            GameObject model = Engine.NewPrefab(name);
            CarEngineController engine = model.AddComponent<CarEngineController>();
            engine.carBody = Build.Go("Body", model).transform;
            engine.wheel = Build.Go("SteeringWheel", model).transform;
            // Front tyres at z 1.3, rear at -1.3, each 0.8 to either side.
            engine.frontTire = new Transform[] { Tire("TireFL", model, -0.8f, 1.3f), Tire("TireFR", model, 0.8f, 1.3f) };
            engine.rearTire = new Transform[] { Tire("TireRL", model, -0.8f, -1.3f), Tire("TireRR", model, 0.8f, -1.3f) };
            return model.transform;
        }

        static Transform Tire(string name, GameObject parent, float x, float z)
        {
            Transform tire = Build.Go(name, parent).transform;
            // 0.3 up; the Rim child is created but no reference to it is kept.
            tire.localPosition = new Vector3(x, 0.3f, z);
            Build.Go("Rim", tire.gameObject);
            return tire;
        }

        // The runner's traffic: three cars (the second follows the first, the first takes the path to the middle
        // lane) and a wall in the left lane.
        public static ObstacleObject ObstacleGroup()
        {
            GameObject group = Engine.NewPrefab("AICarObstacleGroup");
            AICarObstacleGroup obstacles = group.AddComponent<AICarObstacleGroup>();
            // CarA and CarB share the right lane (x 4), with B 10 behind A.
            ObstacleCar("CarA", group, new Vector3(4, 0, -15));
            ObstacleCar("CarB", group, new Vector3(4, 0, -25));
            // CarC is in the left lane, 60 short of the wall at z 60.
            ObstacleCar("CarC", group, new Vector3(-4, 0, 0));

            GameObject paths = Build.Go("Paths", group);
            paths.AddComponent<AICarPathMananger>();
            // The path's start gate lies in the right lane at x 4, on the AICarPath layer.
            GameObject path = Trigger("Path", paths, new Vector3(4, 0, 0), new Vector3(4, 2, 1));
            path.layer = LayerMask.NameToLayer("AICarPath");
            path.AddComponent<MeshRenderer>();
            path.AddComponent<AICarPath>();
            GameObject route = Build.Go("Route", path);
            route.AddComponent<AICarPathPoints>();
            // Relative to the path at x 4, the points land at x 2 (z 15) and then x 0 (z 30),
            // which is the road's middle.
            Trigger("P0", route, new Vector3(-2, 0, 15), new Vector3(4, 2, 2)).AddComponent<MeshRenderer>();
            Trigger("P1", route, new Vector3(-4, 0, 30), new Vector3(4, 2, 2)).AddComponent<MeshRenderer>();
            // Trigger leaves its objects on their default layer, so P0 and P1 are moved onto the
            // path's layer here.
            foreach (Transform point in route.transform)
            {
                point.gameObject.layer = path.layer;
            }

            GameObject wall = Build.Add<WallTrigger>("Wall", group).gameObject;
            // Left lane, 60 ahead of the group's origin.
            wall.transform.localPosition = new Vector3(-4, 0, 60);
            wall.layer = LayerMask.NameToLayer("Wall");
            BoxCollider wallBox = wall.AddComponent<BoxCollider>();
            wallBox.center = new Vector3(0, 1, 0);
            // 3 wide, 2 high and 1 deep, with the centre at y 1 so it stands from y 0 to 2.
            wallBox.size = new Vector3(3, 2, 1);
            return obstacles;
        }

        static void ObstacleCar(string name, GameObject group, Vector3 position)
        {
            GameObject root = Build.Go(name, group);
            root.transform.localPosition = position;
            // The root is a kinematic trigger on the Obstacle layer; the solid AICar-layer box is
            // on the Body child below.
            Body(root, "Obstacle", new Vector3(0, 0.75f, 0), new Vector3(2, 1.5f, 4), true).isKinematic = true;
            AICarObstacle car = root.AddComponent<AICarObstacle>();
            // Squared distances: 2500 is 50 and 3600 is 60.
            car.startMoveSquaredDistance = 2500;
            car.endMoveSquaredDistance = 3600;
            car.carTransform = Build.Go("Car", root).transform;
            GameObject body = Build.Go("Body", car.carTransform.gameObject);
            body.layer = LayerMask.NameToLayer("AICar");
            BoxCollider bodyBox = body.AddComponent<BoxCollider>();
            bodyBox.center = new Vector3(0, 0.75f, 0);
            bodyBox.size = new Vector3(2, 1.5f, 4);
            // The mesh only has bounds set, matching the 2 x 1.5 x 4 collider.
            body.AddComponent<MeshFilter>().mesh = new Mesh { bounds = new Bounds(new Vector3(0, 0.75f, 0), new Vector3(2, 1.5f, 4)) };
            body.AddComponent<MeshRenderer>();
            // Front and rear sit at z 2 and -2, the ends of the 4-long box; the direction point is
            // 0.1 further ahead.
            car.frontPoint = Point("Front", car.carTransform, new Vector3(0, 0.5f, 2));
            car.rearPoint = Point("Rear", car.carTransform, new Vector3(0, 0.5f, -2));
            car.directionTran = Point("Direction", car.carTransform, new Vector3(0, 0.75f, 2.1f));
            car.tires = new Transform[4];
            for (int i = 0; i < 4; i++)
            {
                // Even i gives the left side and i below 2 the front, so 0 is front left, 1 front
                // right, 2 rear left and 3 rear right.
                car.tires[i] = Point("Tire" + i, car.carTransform, new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0.3f, i < 2 ? 1.3f : -1.3f));
            }
            // The Animation is on the root, not on the moving Car child.
            car.obstacleAnimation = root.AddComponent<Animation>();
        }

        static Transform Point(string name, Transform parent, Vector3 position)
        {
            Transform point = Build.Go(name, parent.gameObject).transform;
            // Local to the parent, so the car points move with carTransform.
            point.localPosition = position;
            return point;
        }

        // Desert floor tiles that follow the car, water under the road, the sand patch the first road covers, and a
        // stray bullet that flies off and is gone after two seconds.
        static void Ground()
        {
            ShamoFloorManager floor = Build.Add<ShamoFloorManager>("ShamoFloor");
            // Same as the road boxes' centre, -0.5.
            floor.dituPositionY = -0.5f;
            GameObject tile = Build.Go("Floor", floor.gameObject);
            tile.layer = LayerMask.NameToLayer("Floor");
            // Flat 500 x 500 bounds; the box below puts the tile's top at y 0, level with the road
            // tops.
            tile.AddComponent<MeshFilter>().mesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(500, 0, 500)) };
            tile.AddComponent<MeshRenderer>();
            BoxCollider tileBox = tile.AddComponent<BoxCollider>();
            tileBox.center = new Vector3(0, -0.5f, 0);
            tileBox.size = new Vector3(500, 1, 500);
            // The manager's prefab is this tile itself, already in the scene.
            floor.floorPrefab = tile.transform;

            Build.Add<SceneWaterMove>("Water").gameObject.AddComponent<MeshRenderer>();
            GameObject sand = Build.Go("Shandi");
            sand.AddComponent<MeshRenderer>();
            // A 40 x 40 kinematic trigger from x -20..20 and z 0..40, its top at y 0, under the
            // start of the first road.
            Body(sand, "Default", new Vector3(0, -0.5f, 20), new Vector3(40, 1, 40), true).isKinematic = true;
            sand.AddComponent<ShandiHide>();
            // Starts 2 above the origin, where the road begins.
            Build.Add<Bullet>("Bullet").transform.position = new Vector3(0, 2, 0);
        }
    }
}
