/*
 * Drives the game's front end through the Play harness: each test starts from Play.Fresh or
 * Front.Garage, reaches a scene through Play.Load or Program.Start, feeds clicks, touches, keys
 * and frame counts to Play.Do, then reads the printed Play.Screen text, live objects found by
 * Play.Go, and GameData. A Play.Restart followed by GameData reads checks what was saved rather
 * than what is on screen. Frame counts are sized to the game's tweens and loads, 130 being the
 * usual wait after a scene switch and 15 after a panel opens. Front holds the setup and assertion
 * helpers the tests share.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 1-12: the launch, the loading screen, the scene switches, the garage and the main scene.
public class FrontJobTests
{
    [Fact]
    public void Launch_FirstRunTakesLanguageAndGoesThroughLoadingToCarport()
    {
        // The machine's UI culture is kept so the finally block can restore it for the tests that
        // run after this one.
        CultureInfo machine = CultureInfo.CurrentUICulture;
        // A first run takes its language from this culture; ja-JP is expected to come out as JP
        // both in Localization and in the saved system property.
        CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
        try
        {
            Play.Fresh();
            // Only the launch itself is captured, so the log holds the init calls made while
            // AppStart hands over to the loading screen.
            string log = Front.Log(() => Play.Load("AppStart"));
            Assert.Contains("scene LoadingScene", Play.Screen());
            Assert.Contains("UM_Init", log);
            Assert.Contains("UM_initSocial", log);
            Assert.Contains("XQVedio.initAD", log);
            // 102 frames are one more than the 101 after which the loading-screen test first sees
            // Carport.
            Play.Do("frames 102");
            Assert.Contains("scene Carport", Play.Screen());
            Assert.Equal("JP", Localization.language);
            // After a restart the values come from what was saved, so these checks prove the first
            // run was recorded and the detected language stored.
            Play.Restart();
            Assert.False(GameData.Instance().isFirstRun);
            Assert.Equal(SystemLanguage.JP, GameData.Instance().systemProperty.Language);
        }
        finally
        {
            CultureInfo.CurrentUICulture = machine;
        }
    }

    [Fact]
    public void LoadingScreen_BarClimbsOnePercentAFrameBeforeTheSceneComesIn()
    {
        Play.Fresh();
        Play.Load("AppStart");
        // The bar is traced frame by frame: after 61 frames it reads 0.6, after 100 it reads 0.99,
        // and one frame later Carport replaces the loading screen.
        Play.Do("frames 61");
        string screen = Play.Screen();
        Assert.Contains("scene LoadingScene", screen);
        // The trailing newline keeps 0.6 from matching a longer value such as 0.61 in the screen
        // text.
        Assert.Contains("LoadingSlider: slider 0.6\n", screen);
        Assert.Equal(0.83f, Front.Get<Image>("LoadingText").fillAmount);
        // A non-zero z angle shows the pointer has turned during loading.
        Assert.NotEqual(0f, Play.Go("PointerRoot").transform.localEulerAngles.z);
        Play.Do("frames 39");
        Assert.Contains("LoadingSlider: slider 0.99\n", Play.Screen());
        Play.Do("frames 1");
        Assert.Contains("scene Carport", Play.Screen());
    }

    [Fact]
    public void SceneSwitches_AppCoverToGameTestAndBack()
    {
        Play.Fresh();
        Program.Start(Play.data, "AppCover");
        Assert.True(Play.Go("GameCanvas").activeSelf);
        Assert.False(Play.Go("AppCanvas").activeSelf);
        // PlayButton switches to GameTest in landscape and AppCoverButton returns to AppCover in
        // portrait; each switch is given 130 frames.
        Play.Do("click PlayButton", "frames 130");
        Assert.Contains("scene GameTest", Play.Screen());
        Assert.Equal(ScreenOrientation.Landscape, Screen.orientation);
        Play.Do("click AppCoverButton", "frames 130");
        Assert.Contains("scene AppCover", Play.Screen());
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
    }

    [Fact]
    public void SceneSwitches_MainSceneButtonsGoToLevelsGarageAndMain()
    {
        Play.Fresh();
        Play.Load("MainScene");
        Play.Do("frames 1", "click Level3Button", "frames 130");
        // Level3Button loads Level_06, so the button number and the scene number differ.
        Assert.Contains("scene Level_06", Play.Screen());
        Play.Load("MainScene");
        Play.Do("frames 1", "click CarportButton", "frames 130");
        Assert.Contains("scene Carport", Play.Screen());
        Play.Load("MainScene");
        Play.Do("frames 1", "click RandomLevelButton", "frames 130");
        // The random level is checked only by prefix, since Contains matches any scene name
        // beginning Level_0.
        Assert.Contains("scene Level_0", Play.Screen());
        Play.Load("MainScene");
        Play.Do("frames 1", "click GarageButton", "frames 130");
        Assert.Contains("scene Carport", Play.Screen());
        Play.Load("MainScene");
        // The SystemInit object is captured before the click; once MainScene reloads, the old
        // instance compares equal to null through Unity's overloaded == for destroyed objects,
        // which Assert.Null, testing the bare reference, would not detect.
        GameObject system = Play.Go("SystemInit");
        Play.Do("frames 1", "click MainMenuButton", "frames 1");
        Assert.True(system == null);
        Assert.Contains("scene MainScene", Play.Screen());
    }

    [Fact]
    public void SceneSwitches_PausedMainMenuRestoresTimeAndOkLoadsTheFirstLevel()
    {
        Play.Fresh();
        Play.Load("Level_04");
        Play.Do("frames 1", "click StartButton", "frames 240", "click PauseButton");
        // Pause stops time with a time scale of 0; leaving through the main menu must put it back
        // to 1.
        Assert.Equal(0f, Time.timeScale);
        Play.Do("click MainMenuButton", "frames 130");
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("scene Carport", Play.Screen());
        // From the garage, CarportButton and then OKButton load Level_04 within 20 frames.
        Play.Do("frames 1", "click CarportButton", "click OKButton", "frames 20");
        Assert.Contains("scene Level_04", Play.Screen());
    }

    [Fact]
    public void SceneSwitches_RestartReloadsTheLevelBeingPlayed()
    {
        Play.Fresh();
        Play.Load("MainScene");
        // On a fresh install two NextButton clicks in the garage start Level_07; RestartButton
        // from pause must reload that same scene.
        Play.Do("frames 1", "click CarportButton", "frames 130", "click NextButton", "click NextButton", "frames 130");
        Assert.Contains("scene Level_07", Play.Screen());
        Play.Do("frames 1", "click StartButton", "frames 240", "click PauseButton", "click RestartButton", "frames 130");
        Assert.Contains("scene Level_07", Play.Screen());
    }

    [Fact]
    public void SceneSwitches_StartMenuExitAndGuiButtonReloadIt()
    {
        Play.Fresh();
        Program.Start(Play.data, "StartMenu");
        GameObject exit = Play.Go("ExitButton");
        // A touch 70 pixels short of the screen width and height lands on the exit button; the
        // captured reference then reads as destroyed.
        Play.Do("touch " + (Screen.width - 70) + " " + (Screen.height - 70), "release", "frames 1");
        Assert.True(exit == null);
        GameObject gui = Play.Go("GuiLayer");
        Play.Do("frames 1");
        Assert.Contains("GUI Button: Main menu", Play.Screen());
        // The tap's y scales 43 on a 768-high layout to the current height with integer division,
        // 40 on a 720-high screen; it hits the GUI main-menu button, which reloads StartMenu and
        // destroys the old GUI layer.
        Play.Do("tap " + Screen.width / 2 + " " + Screen.height * 43 / 768, "frames 1");
        Assert.True(gui == null);
        Assert.Contains("scene StartMenu", Play.Screen());
    }

    [Fact]
    public void GarageMenu_NextOpensModesReturnGoesHomeNextAgainStarts()
    {
        // The first NextButton opens the game-mode layer and relabels itself Start; ReturnButton
        // closes it and brings CarportButton back, and a second Next after choosing a mode loads
        // the level.
        Front.Garage(0);
        Play.Do("click NextButton", "frames 1");
        string screen = Play.Screen();
        Assert.True(Play.Go("GameModelLayer").activeSelf);
        Assert.Contains("MainPlane/ReturnButton", screen);
        Assert.Contains("NextButton/StartText: \"Start\"", screen);
        Assert.DoesNotContain("MainPlane/CarportButton", screen);
        Play.Do("click ReturnButton", "frames 1");
        screen = Play.Screen();
        Assert.False(Play.Go("GameModelLayer").activeSelf);
        Assert.DoesNotContain("MainPlane/ReturnButton", screen);
        Assert.Contains("MainPlane/CarportButton", screen);
        Play.Do("click GameModeButton", "click NextButton", "frames 130");
        Assert.Contains("scene Level_07", Play.Screen());
    }

    [Fact]
    public void GarageMenu_LockedCarDisablesNextAndUnlockButtonSpendsOnceAndSaves()
    {
        // 4500 gold covers the 2000 price of the car two pages down, leaving 2500; while locked,
        // that car shows a disabled NextButton that does not open the mode layer.
        Front.Garage(4500);
        Play.Do("click CarportButton", "click PageDownButton", "click PageDownButton", "frames 1");
        Assert.Contains("NextButton: image next_disable", Play.Screen());
        Play.Do("click NextButton", "frames 1");
        Assert.False(Play.Go("GameModelLayer").activeSelf);
        Play.Do("click UnlockButton", "frames 130");
        Assert.Contains("NextButton: image next_enable", Play.Screen());
        Assert.Contains("GoldNumber: \"2500\"", Play.Screen());
        // A second UnlockButton click on the already unlocked car must not charge again, which the
        // 2500 read after restart confirms.
        Play.Do("click UnlockButton");
        Play.Restart();
        Assert.Equal(2500, GameData.Instance().goldSystem.AllGoldCount);
        Assert.True(GameData.Instance().vehicleDataManager.vehicleProperty[2].isUnLocked);
    }

    [Fact]
    public void BrowseCars_PagesThroughModelsWithStatsAndPrice()
    {
        Front.Garage(0);
        Play.Do("click CarportButton", "frames 1");
        // On the first car there is nothing before it, so PageUp shows its off image.
        Assert.Contains("PageUpButton: image PageUpButton_off", Play.Screen());
        Play.Do("click PageDownButton", "click PageDownButton", "frames 40");
        string screen = Play.Screen();
        Assert.True(Play.Go("Car2").activeSelf);
        Assert.False(Play.Go("Car0").activeSelf);
        Assert.Contains("PageUpButton: image PageUpButton_on", screen);
        Assert.Contains("PowerSlider: slider 0.317\n", screen);
        Assert.Contains("ControlSlider: slider 0.4\n", screen);
        Assert.Contains("BrakeSlider: slider 0.36\n", screen);
        Assert.Contains("CarLockButton/NeedGold: \"2000\"", screen);
        // Eight more page-downs from Car2 reach Car10, the last car, where PageDown turns off.
        Play.Do(Enumerable.Repeat("click PageDownButton", 8).ToArray());
        Assert.True(Play.Go("Car10").activeSelf);
        Assert.Contains("PageDownButton: image PageDownButton_off", Play.Screen());
    }

    [Fact]
    public void BuyCar_ConfirmSpendsGoldUnlocksAndSavesTheCar()
    {
        Front.Garage(2500);
        // With 2500 gold the 2000 car is affordable: confirming leaves 500, removes the lock
        // button and makes Car2 the saved current car.
        Play.Do("click CarportButton", "click PageDownButton", "click PageDownButton", "frames 1", "click CarLockButton", "frames 15");
        Assert.Contains("ConfirmPurchase/GoldText: \"2000\"", Play.Screen());
        Play.Do("click ConfirmOKButton", "frames 130");
        string screen = Play.Screen();
        Assert.Contains("GoldNumber: \"500\"", screen);
        Assert.DoesNotContain("CarLockButton", screen);
        Assert.Contains("NextButton: image next_enable", screen);
        Play.Restart();
        Assert.Equal(500, GameData.Instance().goldSystem.AllGoldCount);
        Assert.Equal(VehiclesEnum.Car2, GameData.Instance().vehicleDataManager.CurrentVehicle);
        Assert.True(GameData.Instance().vehicleDataManager.GetCurrentVehicleProperty().isUnLocked);
    }

    [Fact]
    public void BuyCar_ShortOfGoldShowsNoticeAndCancelChangesNothing()
    {
        Front.Garage(2500);
        // Three page-downs reach a car that 2500 gold cannot buy, so the gold notice opens instead
        // of the confirm dialog; cancelling the Car2 purchase afterwards must leave gold, current
        // car and lock state unchanged.
        Play.Do("click CarportButton", "click PageDownButton", "click PageDownButton", "click PageDownButton", "frames 1", "click CarLockButton", "frames 15");
        Assert.Contains("GoldNotice/GoldNoticeText", Play.Screen());
        Assert.DoesNotContain("ConfirmPurchase", Play.Screen());
        Play.Do("click GoldNoticeCloseButton", "click PageUpButton", "frames 15", "click CarLockButton", "frames 15", "click ConfirmCancelButton", "frames 15");
        Assert.False(Play.Go("ConfirmPurchase").activeSelf);
        Play.Restart();
        Assert.Equal(2500, GameData.Instance().goldSystem.AllGoldCount);
        Assert.Equal(VehiclesEnum.Car1, GameData.Instance().vehicleDataManager.CurrentVehicle);
        Assert.False(GameData.Instance().vehicleDataManager.vehicleProperty[2].isUnLocked);
    }

    [Fact]
    public void CarColours_PickingAnUnlockedColourTweensModelMovesBoxAndSaves()
    {
        Front.Garage(0);
        Play.Do("click CarportButton", "frames 1", "click ColorButton0", "frames 40");
        // ColorButton0 is already unlocked, so the colour applies without a purchase dialog and
        // the select box moves onto that button's Color child.
        Front.SameColor(CarColorData.Instance().defaultColors[0], Play.Go("Car0").GetComponentInChildren<MeshRenderer>().material.color);
        Assert.Equal(Play.Go("ColorButton0").transform.Find("Color").position, Play.Go("SelectBox").transform.position);
        Play.Restart();
        Assert.Equal(0, GameData.Instance().vehicleDataManager.GetCurrentVehicleProperty().MainColor);
    }

    [Fact]
    public void CarColours_LockedColourIsBoughtFor500OrGivesTheNotice()
    {
        // 600 gold buys colour 2 at 500, leaving 100, which is too little for colour 3 and brings
        // up the gold notice.
        Front.Garage(600);
        Play.Do("click CarportButton", "frames 1", "click ColorButton2", "frames 15");
        Assert.Contains("ConfirmPurchase/GoldText: \"500\"", Play.Screen());
        Play.Do("click ConfirmOKButton", "frames 40");
        Assert.DoesNotContain("ColorButton2/Lock", Play.Screen());
        Front.SameColor(CarColorData.Instance().defaultColors[2], Play.Go("Car0").GetComponentInChildren<MeshRenderer>().material.color);
        Play.Do("click ColorButton3", "frames 15");
        Assert.Contains("GoldNotice/GoldNoticeText", Play.Screen());
        Play.Restart();
        Assert.Equal(100, GameData.Instance().goldSystem.AllGoldCount);
        Assert.False(GameData.Instance().vehicleDataManager.GetCurrentVehicleProperty().isColorIndexIsLocked(2));
    }

    [Fact]
    public void Store_BuyingGoldClosesTheStoreAndTheCounterCountsUp()
    {
        Front.Garage(0);
        Play.Do("click AddGoldButton", "frames 1");
        // One frame after opening, the store is still scaling up between 0.6 and 0.99; 15 frames
        // later it is at full scale.
        Assert.InRange(Play.Go("GameStore").transform.localScale.x, 0.6f, 0.99f);
        Play.Do("frames 15");
        Assert.Equal(1f, Play.Go("GameStore").transform.localScale.x);
        Play.Do("click BuyGold40000", "frames 1");
        Assert.True(Play.Go("GameStore").activeSelf);
        // The store closes within 30 frames of the purchase while the gold counter is still
        // between 1 and 39999; 100 more frames bring it to 40000.
        Play.Do("frames 30");
        Assert.False(Play.Go("GameStore").activeSelf);
        int shown = int.Parse(Front.Get<Text>("GoldNumber").text);
        Assert.InRange(shown, 1, 39999);
        Play.Do("frames 100");
        Assert.Contains("GoldNumber: \"40000\"", Play.Screen());
        Play.Restart();
        Assert.Equal(40000, GameData.Instance().goldSystem.AllGoldCount);
    }

    [Fact]
    public void Store_GoldShortOpensStoreNoticeClosesAndHelpWindowHidesOnClick()
    {
        Front.Garage(0);
        Play.Do("click HelpButton");
        Assert.Contains("HelpText", Play.Screen());
        Play.Do("click HelpWindow");
        Assert.DoesNotContain("HelpText", Play.Screen());
        // Unlocking the 2000-gold car with no gold shows the shortfall as -2000; GoStoreButton
        // swaps that panel for the store.
        Play.Do("click CarportButton", "click PageDownButton", "click PageDownButton", "frames 1", "click UnlockButton", "frames 15");
        Assert.Contains("ShortGoldText: \"-2000\"", Play.Screen());
        Play.Do("click GoStoreButton", "frames 15");
        Assert.True(Play.Go("GameStore").activeSelf);
        Assert.False(Play.Go("GoldBeShort").activeSelf);
        // The gold notice is opened directly through the manager so its close button can be tested
        // on its own.
        MainPlaneUIManager.Instance.ShowGoldNoticePanel();
        Play.Do("frames 15", "click GoldNoticeCloseButton", "frames 15");
        Assert.False(Play.Go("GoldNotice").activeSelf);
    }

    [Fact]
    public void GameMode_PickedModeShowsInTheBoxAndIsSaved()
    {
        Front.Garage(0);
        // FreeMode must appear in CurrentMode with its image and title, the choice box must move
        // onto it, and the mode must survive a restart.
        Play.Do("click GameModeButton", "frames 2", "click FreeMode", "frames 15");
        string screen = Play.Screen();
        Assert.Contains("CurrentMode/Image: image mode_FreeMode", screen);
        Assert.Contains("CurrentMode/Title: \"FreeMode\"", screen);
        Assert.Equal(Play.Go("FreeMode").transform.position, Play.Go("ChoiseBox").transform.position);
        Play.Restart();
        Assert.Equal(GameModeType.FreeMode, GameData.Instance().gameModeController.CarGameModeType);
    }

    [Fact]
    public void Settings_LanguageMusicAndSoundAreSavedOnCloseAndReadBack()
    {
        Front.Garage(0);
        // The three toggles switch the language to CN and turn music and sound off; with music off
        // the garage track keeps playing but muted.
        Play.Do("click SettingButton", "frames 15", "click ToggleCN", "click ToggleMusic", "click ToggleSound", "frames 61");
        Assert.Equal("CN", Localization.language);
        Assert.Contains("Main Camera: plays bgm_garage (muted)", Play.Screen());
        Play.Do("click SettingCloseButton");
        // With sound off, closing the panel plays no button sound.
        Assert.DoesNotContain("plays button", Play.Screen());
        Play.Restart();
        // After restart the garage reads the saved settings back into the toggles and mutes its
        // music again.
        Play.Load("Carport");
        Play.Do("frames 1");
        Assert.True(Front.Get<Toggle>("ToggleCN").isOn);
        Assert.False(Front.Get<Toggle>("ToggleSound").isOn);
        Assert.Contains("Main Camera: plays bgm_garage (muted)", Play.Screen());
    }

    [Fact]
    public void Settings_ChangesAreLostWhenThePanelIsNotClosed()
    {
        Front.Garage(0);
        // The panel is still open at the restart, and the defaults EN and music on come back.
        Play.Do("click SettingButton", "frames 15", "click ToggleCN", "click ToggleMusic");
        Play.Restart();
        Assert.Equal(SystemLanguage.EN, GameData.Instance().systemProperty.Language);
        Assert.True(GameData.Instance().systemProperty.IsMusicOpen);
    }

    [Fact]
    public void GarageCamera_OrbitsSwipesTurnZoomsAndGoesBackToAuto()
    {
        Front.Garage(0);
        ChoiseCarCamera camera = Play.Find<ChoiseCarCamera>();
        // The camera orbits by itself about 30 units of x every 60 frames, and a 100-pixel swipe
        // adds about 30.
        float x = camera.x;
        Play.Do("frames 60");
        Assert.InRange(camera.x, x - 31, x - 29);
        x = camera.x;
        Play.Do("touch 600 300", "drag 700 300", "release");
        Assert.InRange(camera.x, x + 29, x + 31);
        x = camera.x;
        // For 170 frames after the swipe the orbit holds still; within 60 more frames it is
        // turning again.
        Play.Do("frames 170");
        Assert.Equal(x, camera.x);
        Play.Do("frames 60");
        Assert.True(camera.x < x - 10);
        Play.Do("key Q", "key Q", "key E");
        Assert.Equal(16f, camera.distance);
    }

    [Fact]
    public void GarageCamera_PinchZoomsInAndTheCameraSlidesByState()
    {
        Front.Garage(0);
        ChoiseCarCamera camera = Play.Find<ChoiseCarCamera>();
        // The fingers start 200 pixels apart and finger 0 moves 60 pixels left, spreading them to
        // 260; the pinch ends with the distance at 14.
        Play.Do("touch 500 300 0", "touch 700 300 1", "drag 480 300 0", "drag 460 300 0", "drag 440 300 0", "release 0", "release 1");
        Assert.Equal(14f, camera.distance);
        Play.Do("frames 60");
        // In the default state the camera target sits at x 2; opening the car list brings it back
        // to 0 within 60 frames.
        Assert.Equal(2f, Play.Go("CameraTarget").transform.localPosition.x);
        Play.Do("click CarportButton", "frames 60");
        Assert.Equal(0f, Play.Go("CameraTarget").transform.localPosition.x, 3);
    }

    [Fact]
    public void UICarportManager_ReturnLeavesOnlyWithAnUnlockedCar()
    {
        Front.Garage(0);
        // Return is refused while the locked car two pages down is shown, so the scene stays
        // Carport; back on an unlocked car it goes to the loading screen with the level scene as
        // its target.
        Play.Do("click CarportButton", "click PageDownButton", "click PageDownButton", "click CarportReturnButton", "frames 15");
        Assert.Contains("scene Carport", Play.Screen());
        Play.Do("click PageUpButton", "click CarportReturnButton", "frames 15");
        Assert.Contains("scene LoadingScene", Play.Screen());
        Assert.Equal(Globe.LevelSceneName, LoadingSceneManager.currentSceneName);
    }

    [Fact]
    public void MainScene_ButtonsSlideInAndKnowledgePagesOpenAndReturn()
    {
        Play.Fresh();
        Play.Load("MainScene");
        Play.Do("frames 2");
        // Two frames in, the notice and the buttons are still off screen; 70 more frames bring
        // CarportButton to x 0.
        Assert.True(Play.Go("Notice").transform.localPosition.y < -500);
        Assert.True(Play.Go("CarportButton").transform.localPosition.x < -1000);
        Play.Do("frames 70");
        Assert.Equal(0f, Play.Go("CarportButton").transform.localPosition.x, 3);
        Play.Do("click KnowledgeButton", "frames 1", "click NoticeButton", "frames 1");
        Assert.False(Play.Go("MainImage").activeSelf);
        Assert.False(Play.Go("KnowledgeLeft").activeSelf);
        Assert.Contains("NoticeText", Play.Screen());
        Assert.Equal(1f, Front.Get<Scrollbar>("NoticeScrollbar").value);
        Play.Do("click NoticeCloseButton", "frames 15");
        Assert.DoesNotContain("NoticeText", Play.Screen());
        Assert.True(Play.Go("KnowledgeLeft").activeSelf);
        Play.Do("click KnowledgeReturnButton", "frames 1");
        Assert.True(Play.Go("MainImage").activeSelf);
        Assert.False(Play.Go("KnowledgeImage").activeSelf);
    }

    [Fact]
    public void MainScene_RankListScrollbarSizeAndScrolling()
    {
        Play.Fresh();
        Play.Load("MainScene");
        Play.Do("frames 1", "click RankButton", "frames 1");
        // The rank scrollbar shows size 0.4 at value 0; setting it to 0.5 moves Content to y 300.
        Assert.Contains("RankScrollbar: scrollbar 0 size 0.4\n", Play.Screen());
        Play.Do("scroll RankScrollbar 0.5");
        Assert.Equal(300f, Play.Go("Content").transform.localPosition.y);
    }
}

static class Front
{
    // A new install with this much gold, launched into the garage.
    public static void Garage(int gold)
    {
        Play.Fresh();
        // Gold goes into the fresh GameData before AppStart is loaded, so the garage opens already
        // holding it.
        GameData.Instance().goldSystem.AddGold(gold);
        Play.Load("AppStart");
        // 102 frames carry the launch through the loading screen into Carport.
        Play.Do("frames 102");
    }

    public static void SameColor(Color expected, Color actual)
    {
        // The absolute differences of the three colour channels are summed and alpha is ignored;
        // differences of 0.0004 on each channel sum to 0.0012 and fail the 0.001 limit.
        Assert.True(Mathf.Abs(expected.r - actual.r) + Mathf.Abs(expected.g - actual.g) + Mathf.Abs(expected.b - actual.b) < 0.001f, expected + " != " + actual);
    }

    public static T Get<T>(string name) where T : Component
    {
        return Play.Go(name).GetComponent<T>();
    }

    // What the scripts print (the phone bridge and ad stand-ins log their calls).
    public static string Log(Action action)
    {
        // Console.Out is swapped for a StringWriter while the action runs and put back in finally,
        // so an exception inside the action cannot leave later output going into this log.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        // The captured text is returned only after the original writer is back in place.
        return log.ToString();
    }
}
