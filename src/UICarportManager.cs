/*
 * Runs the carport screen. It counts the gold display up to the stored total and returns to the
 * game scene once the chosen vehicle is unlocked. It passes purchase and low-gold dialogs on to
 * the tooltip box. The static Instance is set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UICarportManager : MonoBehaviour
{
    public static UICarportManager Instance;
    public ChoiseCarCenterManager m_ChoiseCarCenterManager;
    public ToolTipBoxUIManager toolTipBoxUiManager;
    public Text goldNumber;
    private int goldNum;
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // goldNum starts at the stored total, so the first refresh has nothing to count and simply
        // writes the number.
        goldNum = GameData.Instance().goldSystem.AllGoldCount;
        Init();
    }

    private void Init()
    {
        RefrashGoldNumber();
        // The camera controller is optional on this screen.
        if (ChoiseCarCameraController.instance)
            ChoiseCarCameraController.instance.SetCameraState(MainSceneUIState.Carport);
    }

    public void RefrashGoldNumber()
    {
        // Tweens goldNum from the last shown value to the current total over 2 s, and writes the
        // text on each update. For example, going from 100 to 300 shows rising values in between.
        DOTween.To(() => goldNum, x => goldNum = x, GameData.Instance().goldSystem.AllGoldCount, 2).OnUpdate(() => { OnGoldNumberChange(goldNum); });
    }

    private void OnGoldNumberChange(int number)
    {
        goldNumber.text = "" + number;
    }

    public void OnReturnButtonClick()
    {
        VehicleProperty vehicleProperty = GameData.Instance().vehicleDataManager.GetChoiseVehicleProperty();
        // A locked vehicle leaves the player on this screen.
        if(vehicleProperty.isUnLocked)
        {
            Globe.ToGameScene();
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

    public void SetUIState(MainSceneUIState state)
    {
    }
}
