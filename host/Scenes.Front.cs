// The front scenes: first scene, loading screen, garage, main scene, app cover and start menu.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using XQPlugins;

public static partial class Scenes
{
    // The first scene: the plugins start, then the loading screen takes the player to the garage.
    static void AppStart()
    {
        Build.Add<XQPluginsInit>("XQPluginsInit");
        Build.Add<XQPopUpRate>("XQPopUpRate");
    }

    static void LoadingScene()
    {
        GameObject canvas = Canvas("LoadingCanvas");
        LoadingSceneManager loading = canvas.AddComponent<LoadingSceneManager>();
        loading.loadingTextImage = Build.Image("LoadingText", canvas, "loading_text");
        loading.loadingTextImage.gameObject.AddComponent<UITextEffects>();
        loading.loadingSlider = Build.Slider("LoadingSlider", canvas);
        UILoadBar bar = Build.Add<UILoadBar>("LoadBar", canvas);
        bar.fillImage = Build.Image("Fill", bar.gameObject, "loadbar_fill");
        bar.fillImage.fillAmount = 0;
        loading.loadingSlider.onValueChanged.AddPersistentListener(bar.SetFillValue);
        loading.pointerRoot = RectObject("PointerRoot", canvas);
        Build.Image("Pointer", loading.pointerRoot.gameObject, "loading_pointer");
    }

    // The garage: the car models, the orbiting camera and the menu with its popups.
    static void Carport()
    {
        Build.Add<ScreenChange>("ScreenChange").screenType = ScreenChange.ScreenType.Landscape;
        ButtonAudio();
        Build.Add<EasyTouch>("EasyTouch");

        GameObject cameraRoot = Build.Go("CameraRoot");
        ChoiseCarCameraController cameraController = cameraRoot.AddComponent<ChoiseCarCameraController>();
        cameraController.cameraTran = Build.Go("CameraTarget", cameraRoot).transform;
        cameraController.OnChoiseCarPosition = Build.Go("OnChoiseCarPosition", cameraRoot).transform;
        cameraController.OnChoiseCarPosition.localPosition = new Vector3(2, 0, 0);
        Camera camera = MainCamera("bgm_garage");
        ChoiseCarCamera orbit = camera.gameObject.AddComponent<ChoiseCarCamera>();
        orbit.target = cameraController.cameraTran;
        orbit.m_Camera = camera;

        ChoiseCarManager cars = Build.Add<ChoiseCarManager>("ChoiseCarManager");
        cars.carModels = new Transform[11];
        for (int i = 0; i < cars.carModels.Length; i++)
        {
            cars.carModels[i] = CarModel(((VehiclesEnum)i).ToString(), cars.gameObject).transform;
        }

        GameObject canvas = Canvas("Canvas");
        MainPlaneUIManager plane = Build.Add<MainPlaneUIManager>("MainPlane", canvas);
        plane.mainsceneUIState = MainSceneUIState.Home;

        ToolTipBoxUIManager toolTips = ToolTips(canvas);
        GameStoreUIManager store = Popup<GameStoreUIManager>("GameStore", canvas);
        Btn("BuyGold40000", store.gameObject, null).gameObject.AddComponent<ButtonBuyGold>().buyGoldNumber = 40000;
        Btn("BuyGold100000", store.gameObject, null).gameObject.AddComponent<ButtonBuyGold>().buyGoldNumber = 100000;
        Btn("StoreCloseButton", store.gameObject, store.Hide);
        GameGiftUIManager gift = Popup<GameGiftUIManager>("GameGift", canvas);
        Btn("GiftCloseButton", gift.gameObject, gift.Hide);
        UIWindow help = Build.Add<UIWindow>("HelpWindow", canvas);
        Label("HelpText", help.gameObject, "Pick a car, a colour and a mode, then drive.");
        help.gameObject.SetActive(false);
        GameSettingUIManager setting = Settings(canvas, camera.GetComponent<AudioSource>());

        // The menu: gold, the home buttons, return and next.
        plane.toolTipBoxUiManager = toolTips;
        plane.gameStoreUIManager = store;
        plane.gameSettingUIManager = setting;
        plane.goldNumber = Label("GoldNumber", plane.gameObject, "0");
        Btn("AddGoldButton", plane.gameObject, store.Show);
        plane.ReturnButton = Btn("ReturnButton", plane.gameObject, plane.OnReturnButtonClick).gameObject;
        plane.buttons = new GameObject[]
        {
            Btn("CarportButton", plane.gameObject, plane.OnShowCarport).gameObject,
            Btn("GameModeButton", plane.gameObject, plane.OnGameModeButtonClick).gameObject,
            Btn("SettingButton", plane.gameObject, setting.Show).gameObject,
            Btn("ShareButton", plane.gameObject, plane.onClickShare).gameObject,
            Btn("HelpButton", plane.gameObject, help.Show).gameObject,
            Btn("MainSceneButton", plane.gameObject, plane.BackToMainScene).gameObject,
        };
        plane.giftButton = Btn("GiftButton", plane.gameObject, gift.Show).gameObject;
        plane.chackInButton = Btn("CheckInButton", plane.gameObject, null).gameObject;
        Button next = Btn("NextButton", plane.gameObject, plane.OnNextButtonClick);
        plane.NextButton = next.gameObject.AddComponent<RectTransform>();
        plane.nextButtonEnableSprite = Build.Sprite("next_enable");
        plane.nextButtonDisableSprite = Build.Sprite("next_disable");
        plane.gameStartText = new GameObject[] { Label("NextText", next.gameObject, "Next").gameObject, Label("StartText", next.gameObject, "Start").gameObject };

        CarportLayer(plane, cars, toolTips);
        ModeLayer(plane);
    }

    // The main scene: the main image with the level buttons, the knowledge pages and the rank list.
    static void MainScene()
    {
        Build.Add<ScreenChange>("ScreenChange").screenType = ScreenChange.ScreenType.Portrait;
        ButtonAudio();
        MainCamera("bgm_main");
        SystemInit system = Build.Add<SystemInit>("SystemInit");

        GameObject canvas = Canvas("Canvas");
        canvas.AddComponent<ScreenAdaptation>();
        MainSceneUIManager ui = Build.Add<MainSceneUIManager>("MainSceneUI", canvas);
        ui.currentUIState = MainSceneUIManager.MainSceneUIState.MainImage;

        GameObject rank = Build.Go("RankPanel", canvas);
        MainImageUIManager main = Build.Add<MainImageUIManager>("MainImage", ui.gameObject);
        ui.MainImage = main.gameObject;
        main.image_Notice = Build.Image("Notice", main.gameObject, "main_notice").transform;
        Btn("CarportButton", main.gameObject, main.ToCarportScene);
        Btn("KnowledgeButton", main.gameObject, ui.ShowKnowledgeOnClick);
        Btn("RankButton", main.gameObject, () => rank.SetActive(true));
        Btn("Level1Button", main.gameObject, system.InitMainScene1);
        Btn("Level2Button", main.gameObject, system.InitMainScene2);
        Btn("Level3Button", main.gameObject, system.InitMainScene3);
        Btn("Level4Button", main.gameObject, system.InitMainScene4);
        Btn("RandomLevelButton", main.gameObject, () => system.gameObject.SendMessage("RandowInitMainScene"));
        Btn("GarageButton", main.gameObject, system.ToCarportScene);
        Btn("MainMenuButton", main.gameObject, system.ToMainScene);

        KnowledgeMainUIManager knowledge = Build.Add<KnowledgeMainUIManager>("KnowledgeImage", ui.gameObject);
        ui.knowledgeImage = knowledge.gameObject;
        knowledge.knowledgeLeft = Build.Add<KnowledgeLeftUIManager>("KnowledgeLeft", knowledge.gameObject).gameObject;
        Btn("NoticeButton", knowledge.knowledgeLeft, () => knowledge.ShowKnowledgePlane(KnowledgeMainUIManager.KnowledgePanel.knowledgeNotice));
        // Active under the closed page: its Awake, on the page's first opening, hides it.
        KnowledgeUIManager notice = Build.Add<KnowledgeUIManager>("KnowledgeNotice", knowledge.gameObject);
        knowledge.knowledgeNotice = notice.gameObject;
        Btn("NoticeCloseButton", notice.gameObject, () => knowledge.knowledgeLeft.SetActive(true));
        Label("NoticeText", notice.gameObject, "Keep to the speed limit and follow the navigation.");
        Build.Add<Scrollbar>("NoticeScrollbar", notice.gameObject);
        Btn("KnowledgeReturnButton", knowledge.gameObject, ui.OnReturnButtonClick);
        // Both pages start closed: MainSceneUIManager opens one in Start, so each slides in once.
        main.gameObject.SetActive(false);
        knowledge.gameObject.SetActive(false);

        // The rank list: ten rows of 100 in a viewport of 400.
        rank.AddComponent<MainUIManager>();
        RankListManager ranks = rank.AddComponent<RankListManager>();
        ranks.rankListScrollRect = Build.Add<ScrollRect>("RankScroll", rank);
        RectTransform viewport = RectObject("Viewport", ranks.rankListScrollRect.gameObject);
        viewport.sizeDelta = new Vector2(600, 400);
        ranks.rankListScrollRect.viewport = viewport;
        ranks.rankListScrollRect.content = RectObject("Content", viewport.gameObject);
        for (int i = 0; i < 10; i++)
        {
            RectTransform row = RectObject("Row" + i, ranks.rankListScrollRect.content.gameObject);
            row.sizeDelta = new Vector2(600, 100);
            Build.Text("Name", row.gameObject).text = (i + 1) + ". Player" + (i + 1);
        }
        ranks.rankListScrollBar = Build.Add<Scrollbar>("RankScrollbar", rank);
        ranks.rankListScrollBar.onValueChanged.AddPersistentListener(v => ranks.OnScrollBarValueChange());
        Btn("RankCloseButton", rank, () => rank.SetActive(false));
        rank.SetActive(false);
    }

    // The app cover: the game canvas with its play button, the app canvas hidden.
    static void AppCover()
    {
        MainCamera("bgm_cover");
        MainSceneXQManager xq = Build.Add<MainSceneXQManager>("MainSceneXQManager");
        xq.GameObjectCanvas = Canvas("GameCanvas");
        xq.APPObjectCanvas = Canvas("AppCanvas");
        AppCover2GameTest toGame = xq.GameObjectCanvas.AddComponent<AppCover2GameTest>();
        Btn("PlayButton", xq.GameObjectCanvas, toGame.onClick);
        Label("AppText", xq.APPObjectCanvas, "Drive").gameObject.AddComponent<Game2AppText>();
    }

    // The start menu: the GUI layer's main menu button and an exit EasyButton.
    static void StartMenu()
    {
        MainCamera(null);
        Build.Add<GuiLayer>("GuiLayer");
        GameObject exit = Build.Go("ExitButton");
        exit.AddComponent<EasyButton>().rect = new Rect(Screen.width - 120, Screen.height - 120, 100, 100);
        exit.AddComponent<ExitButton>();
    }

    // Popups, closed until asked for: confirm purchase, gold short and gold notice.
    static ToolTipBoxUIManager ToolTips(GameObject canvas)
    {
        ToolTipBoxUIManager toolTips = Build.Add<ToolTipBoxUIManager>("ToolTipBox", canvas);
        toolTips.confirmPurchaseUIManager = Popup<ConfirmPurchaseUIManager>("ConfirmPurchase", toolTips.gameObject);
        toolTips.confirmPurchaseUIManager.show_GoldText = Label("GoldText", toolTips.confirmPurchaseUIManager.gameObject, "");
        toolTips.confirmPurchaseUIManager.bt_OK = Btn("ConfirmOKButton", toolTips.confirmPurchaseUIManager.gameObject, null);
        toolTips.confirmPurchaseUIManager.bt_Cancel = Btn("ConfirmCancelButton", toolTips.confirmPurchaseUIManager.gameObject, null);
        toolTips.goldBeShortUIManager = Popup<GoldBeShortUIManager>("GoldBeShort", toolTips.gameObject);
        toolTips.goldBeShortUIManager.text_inadequaciesGold = Label("ShortGoldText", toolTips.goldBeShortUIManager.gameObject, "");
        toolTips.goldBeShortUIManager.bt_GoStore = Btn("GoStoreButton", toolTips.goldBeShortUIManager.gameObject, null);
        toolTips.goldBeShortUIManager.bt_Cancel = Btn("ShortCancelButton", toolTips.goldBeShortUIManager.gameObject, null);
        toolTips.goldNoticePanelManager = Popup<GoldNoticePanelManager>("GoldNotice", toolTips.gameObject);
        Label("GoldNoticeText", toolTips.goldNoticePanelManager.gameObject, "Not enough gold");
        // GoldNoticePanelHide also resumes the level's tweens, which the garage does not have.
        Btn("GoldNoticeCloseButton", toolTips.goldNoticePanelManager.gameObject, toolTips.goldNoticePanelManager.Hide);
        return toolTips;
    }

    // Settings: language toggles, music and sound switches.
    static GameSettingUIManager Settings(GameObject canvas, AudioSource music)
    {
        GameSettingUIManager setting = Popup<GameSettingUIManager>("GameSetting", canvas);
        setting.audioSource = music;
        ToggleGroup languages = Build.Add<ToggleGroup>("Languages", setting.gameObject);
        setting.toggle_EN = NewToggle("ToggleEN", languages.gameObject, languages);
        setting.toggle_EN.onValueChanged.AddPersistentListener(b => setting.ChoiseEN());
        setting.toggle_CN = NewToggle("ToggleCN", languages.gameObject, languages);
        setting.toggle_CN.onValueChanged.AddPersistentListener(b => setting.ChoiseCN());
        setting.toggle_JP = NewToggle("ToggleJP", languages.gameObject, languages);
        setting.toggle_JP.onValueChanged.AddPersistentListener(b => setting.ChoiseJP());
        setting.toggle_KO = NewToggle("ToggleKO", languages.gameObject, languages);
        setting.toggle_KO.onValueChanged.AddPersistentListener(b => setting.ChoiseKO());
        setting.toggle_Music = NewToggle("ToggleMusic", setting.gameObject, null);
        setting.toggle_Music.onValueChanged.AddPersistentListener(setting.OnMusicValueChange);
        setting.toggle_Sound = NewToggle("ToggleSound", setting.gameObject, null);
        setting.toggle_Sound.onValueChanged.AddPersistentListener(setting.OnSoundValueChange);
        setting.slider_Music = Build.Slider("SliderMusic", setting.gameObject);
        setting.slider_Music.onValueChanged.AddPersistentListener(setting.OnMusicSliderValueChange);
        setting.slider_Sound = Build.Slider("SliderSound", setting.gameObject);
        setting.slider_Sound.onValueChanged.AddPersistentListener(setting.OnSoundSliderValueChange);
        Label("ShareText", setting.gameObject, "").gameObject.AddComponent<UILocalize>().key = "ShareMain";
        Btn("SettingCloseButton", setting.gameObject, setting.OnCloseButton);
        return setting;
    }

    // The carport layer: colours, paging, stats, lock and the older car-choice panel.
    static void CarportLayer(MainPlaneUIManager plane, ChoiseCarManager cars, ToolTipBoxUIManager toolTips)
    {
        GameObject carport = Build.Go("CarportLayer", plane.gameObject);
        plane.carportLayer = carport;
        UICarportManager carportManager = carport.AddComponent<UICarportManager>();
        ChoiseColorButtonManager colors = Build.Add<ChoiseColorButtonManager>("ColorButtons", carport);
        colors.box = Build.Image("SelectBox", colors.gameObject, "select_box");
        colors.choiseColorButtons = new ChoiseColorButton[4];
        for (int i = 0; i < colors.choiseColorButtons.Length; i++)
        {
            ChoiseColorButton color = Btn("ColorButton" + i, colors.gameObject, null).gameObject.AddComponent<ChoiseColorButton>();
            color.transform.localPosition = new Vector3(-150 + 100 * i, -300, 0);
            color.colorIndex = i;
            color.buttonColor = CarColorData.Instance().defaultColors[i];
            color.showColorImage = Build.Image("Color", color.gameObject, "color_" + i);
            color.showColorImage.color = color.buttonColor;
            color.showButImage = Build.Image("Lock", color.gameObject, "color_lock").gameObject;
            colors.choiseColorButtons[i] = color;
        }

        ChoiseCarCenterManager center = Build.Add<ChoiseCarCenterManager>("ChoiseCarCenter", carport);
        plane.choiseCarCenterManager = center;
        center.pageUpButton = PageButton("PageUpButton", center.gameObject, center.OnPageUp);
        center.pageDownButton = PageButton("PageDownButton", center.gameObject, center.OnPageDown);
        center.carPropertyPanel = Build.Add<CarPropertyPanel>("PropertyPanel", center.gameObject);
        center.carPropertyPanel.powerSlider = Build.Slider("PowerSlider", center.carPropertyPanel.gameObject);
        center.carPropertyPanel.controlSlider = Build.Slider("ControlSlider", center.carPropertyPanel.gameObject);
        center.carPropertyPanel.brakeSlider = Build.Slider("BrakeSlider", center.carPropertyPanel.gameObject);
        center.carLockedImageObj = Btn("CarLockButton", center.gameObject, null).gameObject.AddComponent<CarLockButton>();
        center.carLockedImageObj.needGoldCountText = Label("NeedGold", center.carLockedImageObj.gameObject, "");
        // Shown only with a locked car, as CarLockButton.Init hides itself for an unlocked one.
        Button unlock = Btn("UnlockButton", center.carLockedImageObj.gameObject, plane.OnUnlockButtonClick);
        unlock.onClick.AddPersistentListener(plane.RefrashUI);

        carportManager.m_ChoiseCarCenterManager = center;
        carportManager.toolTipBoxUiManager = toolTips;
        carportManager.goldNumber = plane.goldNumber;
        Btn("CarportReturnButton", carport, carportManager.OnReturnButtonClick);

        CarMaintainUIController maintain = Build.Add<CarMaintainUIController>("MaintainPanel", carport);
        maintain.mainTainIcon = Build.Image("MaintainIcon", maintain.gameObject, "maintain_icon");
        maintain.mainTainItems = new Image[5];
        for (int i = 0; i < maintain.mainTainItems.Length; i++)
        {
            maintain.mainTainItems[i] = Build.Image("MaintainItem" + i, maintain.gameObject, "maintain_item");
        }
        maintain.ca = Color.green;
        maintain.cb = Color.yellow;
        maintain.cc = Color.red;

        ChoiseCarSceneUIManager choise = Build.Add<ChoiseCarSceneUIManager>("ChoiseCarSceneUI", carport);
        choise.choiseCarManager = cars;
        Btn("LastCarButton", choise.gameObject, choise.ShowLast);
        Btn("NextCarButton", choise.gameObject, choise.ShowNext);
        Btn("OKButton", choise.gameObject, choise.OK);
        for (int i = 0; i < 4; i++)
        {
            int index = i;
            Button click = Btn("ColorClick" + i, choise.gameObject, () => choise.SetColor(index));
            ChoiseColorButtonClick handler = click.gameObject.AddComponent<ChoiseColorButtonClick>();
            click.onClick.AddPersistentListener(handler.OnClick);
        }
        carport.SetActive(false);
    }

    // The game mode layer: three modes, the highlight box and the display of the chosen one.
    static void ModeLayer(MainPlaneUIManager plane)
    {
        GameModelUIManager modes = Build.Add<GameModelUIManager>("GameModelLayer", plane.gameObject);
        plane.gameModelLayer = modes.gameObject;
        modes.showCurrentModelItem = ModeItem("CurrentMode", modes.gameObject, GameModeType.TaskMode, false);
        modes.showCurrentModelItem.gameObject.AddComponent<GameModelObject>();
        modes.choiseBox = Build.Image("ChoiseBox", modes.gameObject, "mode_box").transform;
        modes.gameModeItems = new GameModelItem[]
        {
            ModeItem("EndlessMode", modes.gameObject, GameModeType.EndlessMode, true),
            ModeItem("TaskMode", modes.gameObject, GameModeType.TaskMode, true),
            ModeItem("FreeMode", modes.gameObject, GameModeType.FreeMode, true),
        };
        for (int i = 0; i < modes.gameModeItems.Length; i++)
        {
            modes.gameModeItems[i].transform.localPosition = new Vector3(-300 + 300 * i, 0, 0);
        }
        modes.gameObject.SetActive(false);
    }

    // --- small helpers ---

    static GameObject Canvas(string name)
    {
        GameObject canvas = RectObject(name, null).gameObject;
        canvas.AddComponent<CanvasScaler>();
        return canvas;
    }

    static RectTransform RectObject(string name, GameObject parent)
    {
        return Build.Go(name, parent).AddComponent<RectTransform>();
    }

    // A button wired in the scene (persistent: RemoveAllListeners keeps it).
    static Button Btn(string name, GameObject parent, UnityAction onClick)
    {
        Button button = Build.Button(name, parent, null);
        button.image.sprite = Build.Sprite(name);
        if (onClick != null)
        {
            button.onClick.AddPersistentListener(onClick);
        }
        return button;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        Text label = Build.Text(name, parent);
        label.text = text;
        return label;
    }

    static T Popup<T>(string name, GameObject parent) where T : Component
    {
        T popup = Build.Add<T>(name, parent);
        popup.gameObject.SetActive(false);
        return popup;
    }

    static Toggle NewToggle(string name, GameObject parent, ToggleGroup group)
    {
        GameObject go = Build.Go(name, parent);
        Toggle toggle = go.AddComponent<Toggle>();
        toggle.targetGraphic = go.AddComponent<Image>();
        toggle.group = group;
        return toggle;
    }

    static Camera MainCamera(string music)
    {
        GameObject go = Build.Go("Main Camera");
        go.tag = "MainCamera";
        Camera camera = go.AddComponent<Camera>();
        AudioSource audio = go.AddComponent<AudioSource>();
        if (music != null)
        {
            // As playOnAwake with a looping clip.
            audio.clip = Build.Clip(music);
            audio.loop = true;
            audio.Play();
        }
        return camera;
    }

    static void ButtonAudio()
    {
        GameObject go = Build.Go("ButtonAudioManager");
        go.AddComponent<AudioSource>();
        ButtonAudioManager manager = go.AddComponent<ButtonAudioManager>();
        manager.button = Build.Clip("button");
    }

    // A car model: the body whose material the colour tweens.
    static GameObject CarModel(string name, GameObject parent)
    {
        GameObject car = Build.Go(name, parent);
        GameObject body = Build.Go("Body", car);
        body.AddComponent<MeshFilter>().mesh = new Mesh();
        MeshRenderer renderer = body.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = new Material((Shader)null);
        renderer.sharedMaterial.name = name + "_paint";
        PlayerCarColor color = car.AddComponent<PlayerCarColor>();
        color.carBodyRenderer = renderer;
        color.material = renderer.sharedMaterial;
        return car;
    }

    static ChoiseCarPageButton PageButton(string name, GameObject parent, UnityAction onClick)
    {
        ChoiseCarPageButton page = Btn(name, parent, onClick).gameObject.AddComponent<ChoiseCarPageButton>();
        page.useableSprite = Build.Sprite(name + "_on");
        page.unUseableSprite = Build.Sprite(name + "_off");
        return page;
    }

    static GameModelItem ModeItem(string name, GameObject parent, GameModeType type, bool button)
    {
        GameObject go = button ? Btn(name, parent, null).gameObject : Build.Go(name, parent);
        GameModelItem item = go.AddComponent<GameModelItem>();
        item.gameModeType = type;
        item.itemImage = Build.Image("Image", go, "mode_" + type);
        item.titleText = Label("Title", go, type.ToString());
        return item;
    }
}
