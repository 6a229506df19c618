/*
 * In-game HUD controller, reached through a static instance set in Awake. StartInit caches
 * CarGameManager.instance, so it must run once that manager exists. It starts repeating refreshes
 * of mileage every 0.2 s and elapsed time every 0.1 s, both read from the level data. ShowGameUI
 * hides every panel before enabling the one for the requested state. The navigation, guideboard,
 * dashboard and revive calls forward to their own managers, and ShowNavigation remembers the last
 * crossing it announced.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameUIManager : MonoBehaviour {
    /// <summary>
    /// The last component to run Awake becomes the instance that other scripts use.
    /// </summary>
    public static GameUIManager instance;

    public Text txt_ShowTrafficLight;

    public Text txt_ShowUseTime;

    public Text txt_Mileage;

    public Text txt_CoinNumber;

    public GameObject mainMainPanel;

    public GameObject inGamePanel;

    public GameObject pausePanel;

    public GameObject gameoverPanel;

    public GameObject gameoverAPPPanel;

    public GameObject revivePanel;

    public GameObject reviveAPPPanel;

    private GameUIState gameUIState;

    private CarGameManager carGameManager;

    public GameObject playerEasyTouchUIController;

    public NavigationUIManager navigationUIManager;

    public GuideboardUIManager guideboardUIManager;

    public RCC_DashboardInputs dashboardInputs;

    private ReviveUIManager reviveUIManager;

    public GoldNoticePanelManager goldNoticePanelManager; 

    /// <summary>
    /// Crossing whose far notice has already played. It is cleared when the near cue plays or on
    /// GameOver, so a later pass is announced again.
    /// </summary>
    private RoadCrossing lastRoadCrossing = null;
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () {
        // reviveUIManager is only fetched here, so SetTweenStatu and GoldNoticePanelShow depend on
        // Start having run.
        reviveUIManager = revivePanel.GetComponent<ReviveUIManager>();
        HideAll();
	}

    public void StartInit()
    {
        HideTrafficLightWarning();
        carGameManager = CarGameManager.instance;
        RefrashCoinNumber();
        // InvokeRepeating finds these methods by name, and each StartInit call adds another pair
        // of repeating invocations.
        InvokeRepeating("ShowTxtMileage", 0.0f, 0.2f);
        InvokeRepeating("ShowUseTime", 0.0f, 0.1f);

    }

    public void ShowTxtMileage()
    {
        // "N0" adds digit grouping and drops decimals, so 12345.6 shows as "12,346M" under an
        // English culture.
        txt_Mileage.text = string.Format("{0:N0}", carGameManager.levelDataManager.allMileage)+"M";
    }

    public void RefrashCoinNumber()
    {
        txt_CoinNumber.text = GameData.Instance().goldSystem.AllGoldCount+string.Empty;
    }

    public void ShowUseTime()
    {
        float time = carGameManager.levelDataManager.allTime;
        // Mathf.Round sends halves to the even integer, so 2.5 shows "2 S" and 3.5 shows "4 S".
        txt_ShowUseTime.text = Mathf.Round(time) + " S";
    }

    public void GamePaused(bool paused)
    {
    }

    /// <summary>
    /// HideAll also disables the touch controller, so only the InGame state turns the controls back
    /// on.
    /// </summary>
    public void ShowGameUI(GameUIState state)
    {
        HideAll();
        switch (state)
        {
            case GameUIState.InGame:
                inGamePanel.gameObject.SetActive(true);
                playerEasyTouchUIController.SetActive(true);
                break;
            case GameUIState.EndGame:
                gameoverPanel.gameObject.SetActive(true);
                break;
            case GameUIState.MainMenu:
                // A paused game gets normal time back on the main menu before the countdown is
                // started.
                if (Time.timeScale == 0) {
                    Time.timeScale = 1.0f;
                }
                mainMainPanel.gameObject.SetActive(true);
                mainMainPanel.GetComponent<CountDownLayer>().StartCountDown();
                break;
            case GameUIState.Pause:
                pausePanel.gameObject.SetActive(true);
                break;
            case GameUIState.Revive:
                revivePanel.gameObject.SetActive(true);
                break;
        }
    }

    public void HideAll()
    {
        inGamePanel.gameObject.SetActive(false);
        gameoverPanel.gameObject.SetActive(false);
        gameoverAPPPanel.gameObject.SetActive(false);
        mainMainPanel.gameObject.SetActive(false);
        pausePanel.gameObject.SetActive(false);
        revivePanel.gameObject.SetActive(false);
        reviveAPPPanel.gameObject.SetActive(false);
        playerEasyTouchUIController.SetActive(false);
    }

    public void ShowController()
    {
        playerEasyTouchUIController.SetActive(true);
    }

    public void ShowTrafficLightWarning(TrafficLightType trafficLightType)
    {
        txt_ShowTrafficLight.enabled = true;
        // The messages are fixed Chinese strings and do not go through Localization; any other
        // light type keeps the previous text.
        switch (trafficLightType)
        {
            case TrafficLightType.GoStraight:
                txt_ShowTrafficLight.text = "前方路口直行";
                break;
            case TrafficLightType.TurnLeft:
                txt_ShowTrafficLight.text = "前方路口左转";
                break;
            case TrafficLightType.TurnRight:
                txt_ShowTrafficLight.text = "前方路口右转";
                break;
        }
    }

    public void HideTrafficLightWarning()
    {
        txt_ShowTrafficLight.enabled = false;
    }

    public void GameOver()
    {
        lastRoadCrossing = null;
        playerEasyTouchUIController.SetActive(false);
    }

    /// <summary>
    /// The icon and distance are updated on every call, while audio plays only at the two
    /// thresholds below.
    /// </summary>
    public void ShowNavigation(RoadCrossing roadCrossing, float distance) {

        NavigationIconType type = roadCrossing.getNavigationIconType();

        navigationUIManager.Show(type, distance);

        // Beyond 90 units, for a crossing not yet announced, a notice sound plays and the voice
        // cue follows 0.5 s later. Under 15 units, for the announced crossing, the voice plays at
        // once and the crossing is forgotten. For example, calls at 120, 60 and 10 give the notice
        // at 120, nothing at 60 and the voice at 10. A crossing first seen within 90 units gets
        // neither cue.
        if ( distance > 90.0f && roadCrossing != lastRoadCrossing) {
            GameAudioManager.instance.PlaySoundEffect(SoundEffects.NoticeEffect);
            lastRoadCrossing = roadCrossing;
            IEnumerator co = PlayNavigationAudio(type, distance);
            StartCoroutine(co);
        } else if ( distance < 15.0f && roadCrossing == lastRoadCrossing) {
            lastRoadCrossing = null;
            navigationUIManager.playAudio(type, distance);
        }
    }

    /// <summary>
    /// The voice uses the distance captured when the crossing was announced, not the distance 0.5 s
    /// later.
    /// </summary>
    IEnumerator PlayNavigationAudio(NavigationIconType iconType, float distance)
    {
        yield return new WaitForSeconds(0.5f);
        navigationUIManager.playAudio(iconType, distance);
    }

    public void ShowRoadType(RoadType roadType) {
        navigationUIManager.ShowRoadType(roadType);
    }

    public void ShowGuideboard(GuideManager guideManager)
    {
        guideboardUIManager.ShowGuideboard(guideManager);
    }

    public void HideNavigation() {
        navigationUIManager.Hide();
    }

    public void HideGuideboard() {
        guideboardUIManager.Hide();
    }

    /// <summary>
    /// The dashboard input UI is visible only while the player is outside the car; the player
    /// controller is updated only if it exists.
    /// </summary>
    public void SetCarIn(bool isCarIn) {
        dashboardInputs.gameObject.SetActive(!isCarIn);
        if (CarPlayerController.instance) {
            CarPlayerController.instance.SetCarIn(isCarIn);
        }
        
    }

    /// <summary>
    /// The revive panel's tweens are paused before the gold notice appears.
    /// </summary>
    public void GoldNoticePanelShow()
    {
        SetTweenStatu(Tweenstatu.Pause);
        goldNoticePanelManager.Show();
    }

    public void SetTweenStatu(Tweenstatu statu)
    {
        reviveUIManager.SetTweenStatu(statu);
    }
}
