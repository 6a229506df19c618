/*
 * Main menu controller, reached through a static Instance, that moves among the Home, Carport and
 * GameModel states and sets the camera, layers and buttons for each. Return goes back to the saved
 * previous state or one step down the enum. Next moves to GameModel and, from there, starts the
 * level through the loading scene. Unlocking a vehicle spends gold or opens the shortage pop-up.
 * The gold label animates toward GameData's total, and the Next button works only when the chosen
 * vehicle is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using RenreFen;

public class MainPlaneUIManager : MonoBehaviour {
    public static MainPlaneUIManager Instance;

    public GameObject ReturnButton;
    public GameObject[] buttons;
    public GameObject[] gameStartText;
    public GameObject carportLayer;

    public ChoiseCarCenterManager choiseCarCenterManager;
    public GameStoreUIManager gameStoreUIManager;
    public ToolTipBoxUIManager toolTipBoxUiManager;

    public GameObject gameModelLayer;

    public GameObject giftButton;
    public GameObject chackInButton;

    public Text goldNumber;

    public RectTransform NextButton;
    public Sprite nextButtonEnableSprite;
    public Sprite nextButtonDisableSprite;
    
    public GameSettingUIManager gameSettingUIManager;

    /// <summary>
    /// Previous state used by Return; it holds the enum's default until a forward move sets it.
    /// </summary>
    private MainSceneUIState lastState;
    public MainSceneUIState mainsceneUIState;

    /// <summary>
    /// Value currently shown on the label, tweened toward the stored total.
    /// </summary>
    private int goldNum;

    void Awake()
    {
        Instance = this;
    }
	// Use this for initialization
	void Start () {
        // Seeding with the current total means the first RefrashGoldNumber has no change to
        // animate.
        this.goldNum = GameData.Instance().goldSystem.AllGoldCount;
        giftButton.SetActive(false);
        chackInButton.SetActive(false);
        SetUIState(mainsceneUIState);

        Init();
        RefreshButton();
    }

    private void Init()
    {
        if(gameSettingUIManager != null)
        {
            gameSettingUIManager.Init();
        }
        
        RefrashGoldNumber();
    }

    public void RefrashGoldNumber()
    {
        // Tweens goldNum to the current total over 2 seconds and writes each step to the label, so
        // going from 100 to 40100 counts up over 2 s.
        DOTween.To(() => { return goldNum; } , x => goldNum = x, GameData.Instance().goldSystem.AllGoldCount, 2).OnUpdate(()=>
        {
            OnGoldNumberChange(goldNum);
        });
    }

    private void OnGoldNumberChange(int number)
    {
        goldNumber.text = string.Empty + number;
    }

    public void SetUIState(MainSceneUIState state)
    {
        if (ChoiseCarCameraController.instance){
            ChoiseCarCameraController.instance.SetCameraState(state);
        }

        // showMainButtons shows the main buttons and hides Return; isGameModel picks which start
        // text is shown and is true only in GameModel.
        bool isGameModel = false;
        bool showMainButtons = true;
        switch (state)
        {
            case MainSceneUIState.Home:
                showMainButtons = true;
                carportLayer.SetActive(false);
                gameModelLayer.SetActive(false);
                break;
            case MainSceneUIState.Carport:
                showMainButtons = false;
                carportLayer.SetActive(true);
                gameModelLayer.SetActive(false);
                break;
            case MainSceneUIState.GameModel:
                isGameModel = true;
                showMainButtons = false;
                carportLayer.SetActive(false);
                gameModelLayer.SetActive(true);

                break;
            // Unlisted states hide the main buttons and show Return, but leave both layers as they
            // were.
            default:
                showMainButtons = false;
                break;
        }

        ReturnButton.SetActive(!showMainButtons);
        // gameStartText needs at least two entries: index 0 is shown outside GameModel and index 1
        // inside it.
        gameStartText[0].SetActive(!isGameModel);
        gameStartText[1].SetActive(isGameModel);

        foreach (var button in buttons)
        {
            button.SetActive(showMainButtons);
        }
    }

   

    public void OnReturnButtonClick()
    {
        // From Home, Return starts loading MainScene through the loading scene; the load is
        // asynchronous, so the rest of this method still runs.
        if( mainsceneUIState == MainSceneUIState.Home )
        {
            BackToMainScene();
        }
        ButtonAudioManager.instance.PlayButtonSoundEffect();

        GameData.Instance().vehicleDataManager.ChoiseVehicle = GameData.Instance().vehicleDataManager.CurrentVehicle; // 串将车辆退回到选装前的车辆

        // If a forward move saved a different previous state, that state is restored; otherwise
        // the state steps one enum value down, but not below 0. For example, GameModel entered
        // from Carport returns to Carport; a second Return, with both states equal, moves to the
        // enum value before Carport.
        if (mainsceneUIState != lastState)
        {
            mainsceneUIState = lastState;
        }else if (((int)mainsceneUIState - 1) >= 0)
        {
            mainsceneUIState = (MainSceneUIState)((int)mainsceneUIState - 1);
        }

        if( ChoiseCarManager.instance){
            ChoiseCarManager.instance.RefreshCurrentVehicle();
        }
        
        SetUIState(mainsceneUIState);
        RefreshButton();
    }

    public void OnShowCarport()
    {
        ButtonAudioManager.instance.PlayButtonSoundEffect();

        // Any unconfirmed vehicle choice is reset to the current vehicle before the carport opens.
        GameData.Instance().vehicleDataManager.ChoiseVehicle = GameData.Instance().vehicleDataManager.CurrentVehicle;
        lastState = mainsceneUIState;
        mainsceneUIState = MainSceneUIState.Carport;
        SetUIState(mainsceneUIState);
    }

    public void BackToMainScene() {
        Screen.orientation = ScreenOrientation.Portrait;
        LoadingSceneManager.currentSceneName = "MainScene";
        SceneManager.LoadSceneAsync("LoadingScene");
    }

    public void OnNextButtonClick()
    {
        ButtonAudioManager.instance.PlayButtonSoundEffect();

        // From GameModel, Next loads the literal "Level_07" instead of reading
        // Globe.LevelSceneName.
        if (mainsceneUIState == MainSceneUIState.GameModel)
        {
            LoadingSceneManager.currentSceneName = "Level_07";
            SceneManager.LoadSceneAsync("LoadingScene");
        }
        else if ((mainsceneUIState == MainSceneUIState.Home) || (mainsceneUIState == MainSceneUIState.Carport))
        {
            lastState = mainsceneUIState;
            mainsceneUIState = MainSceneUIState.GameModel;
            SetUIState(mainsceneUIState);
        }
    }

    /// <summary>
    /// The menu is deactivated, then the game starts and the HUD begins its refreshes; StartInit
    /// comes after StartGame and relies on CarGameManager.instance.
    /// </summary>
    public void OnStartGame()
    {
        gameObject.SetActive(false);
        CarGameManager.instance.StartGame(false);
        GameUIManager.instance.StartInit();

        ButtonAudioManager.instance.PlayButtonSoundEffect();
    }

    public void OnGameModeButtonClick()
    {
        ButtonAudioManager.instance.PlayButtonSoundEffect();
        lastState = mainsceneUIState;
        mainsceneUIState = MainSceneUIState.GameModel;
        SetUIState(mainsceneUIState);
    }

    /// <summary>
    /// Compares the gold total with the chosen vehicle's price; if there is enough, it spends the
    /// gold, unlocks the vehicle and saves. Otherwise the pop-up gets the difference, so a price of
    /// 5000 with 3200 held shows "-1800". Neither path refreshes the label or the Next button;
    /// RefrashUI does that.
    /// </summary>
    public void OnUnlockButtonClick()
    {

        VehicleProperty vehiclePro = GameData.Instance().vehicleDataManager.GetChoiseVehicleProperty();
        int needMoney = vehiclePro.unLockNeedMoney;

        if(GameData.Instance().goldSystem.AllGoldCount >= needMoney)
        {
            GameData.Instance().goldSystem.UseGold(needMoney);
            vehiclePro.UnLock();
            GameData.Instance().SaveVehicleData();
        }else
        {
            Debug.LogError("提醒玩家金币不足");
            ShowGoldBeShortUI(needMoney - GameData.Instance().goldSystem.AllGoldCount);
        }
    }

    public void onClickShare()
    {
        Debug.Log("onClickShare - Main");
        XQPlugins.XQUMengSocial.instance.openShare(Localization.Get("ShareMain"), false);
    }

    /// <summary>
    /// Disabling the Button component blocks clicks, and the sprite swap shows the locked or
    /// unlocked state.
    /// </summary>
    public void RefreshButton() {
        VehicleProperty vehiclePro = GameData.Instance().vehicleDataManager.GetChoiseVehicleProperty();

        if (vehiclePro.isUnLocked)
        {
            //Enable Button.
            Button btn = NextButton.GetComponent<Button>();
            btn.enabled = true;
            btn.image.sprite = nextButtonEnableSprite;
        }
        else
        {
            Button btn = NextButton.GetComponent<Button>();
            btn.enabled = false;
            btn.image.sprite = nextButtonDisableSprite;
        }
    }

    public void ShowConfirmPurchaseUI(int goldNumber, ConfirmPurchaseUIManager.OnClickButtonOK ok, ConfirmPurchaseUIManager.OnClickButtonCancel cancel)
    {
        toolTipBoxUiManager.ShowConfirmPurchaseUI(goldNumber, ok, cancel);
    }

    public void ShowGoldBeShortUI(int insufficientGold)
    {
        toolTipBoxUiManager.ShowGoldBeShortUI(insufficientGold);
    }

    public void ShowGoldNoticePanel()
    {
        toolTipBoxUiManager.ShowGoldNoticeUI();
    }

    /// <summary>
    /// Brings the centre panel, the gold label and the Next button in line with current data, for
    /// example after a purchase.
    /// </summary>
    public void RefrashUI()
    {
        choiseCarCenterManager.RefreshOther();
        RefrashGoldNumber();
        RefreshButton();
    }

  
}
