/*
 * Displays the unlock price of the car being browsed and, on click, either opens a purchase
 * confirmation (if the player's gold covers the price) or a not-enough-gold notice. When the
 * player confirms, it spends the gold, marks the car unlocked, makes it the current vehicle, saves
 * and refreshes the main UI. Init hides the button for cars that are already unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 汽车锁定按钮
/// </summary>
public class CarLockButton : MonoBehaviour
{
    public Text needGoldCountText;
    /// <summary>
    /// Set only in OnClick, so OnBuy acts on whichever car was selected at the last click, not on
    /// the one passed to Init.
    /// </summary>
    private VehicleProperty vehicleProperty;

    void Start() 
    {
        var button = GetComponent<Button>();
        if(button)
        {
            button.onClick.AddListener(()=>{
                OnClick();
            });
        }
        else
        {
            Debug.LogError("button is Null");
        }
    }

    public void Init(VehicleProperty vehicleProperty)
    {
        // The lock button stays visible only while the car is still locked.
        gameObject.SetActive(!vehicleProperty.isUnLocked);
        needGoldCountText.text = "" + vehicleProperty.unLockNeedMoney;
    }

     /// <summary>
	/// Has been Clicked
	/// </summary>
	void OnClick()
    {
        ButtonAudioManager.instance.PlayButtonSoundEffect();
        
        vehicleProperty = GameData.Instance().vehicleDataManager.GetChoiseVehicleProperty();
        
        // A balance exactly equal to the price is enough to proceed to the confirmation dialog.
        if(GameData.Instance().goldSystem.AllGoldCount >= vehicleProperty.unLockNeedMoney)
        {
            // OnBuy and OnCancelBuy are passed as callbacks, so the purchase itself happens only
            // when the dialog calls back.
            MainPlaneUIManager.Instance.ShowConfirmPurchaseUI(vehicleProperty.unLockNeedMoney, OnBuy, OnCancelBuy);
        }
        else
        {
            //金币不够
            MainPlaneUIManager.Instance.ShowGoldNoticePanel();
        }
    }

    /// <summary>
    /// 购买
    /// </summary>
    void OnBuy()
    {
        Debug.Log("on buy");
        GameData.Instance().goldSystem.UseGold(vehicleProperty.unLockNeedMoney);
        vehicleProperty.isUnLocked = true;
        // The bought car becomes the current vehicle, and SaveVehicleData is called after both
        // changes so it sees them.
        GameData.Instance().vehicleDataManager.CurrentVehicle = GameData.Instance().vehicleDataManager.ChoiseVehicle;
        GameData.Instance().SaveVehicleData();

        MainPlaneUIManager.Instance.RefrashUI();
    }

    /// <summary>
    /// 取消购买
    /// </summary>
    void OnCancelBuy()
    {
        Debug.Log("OnCancel Buy OBJ");
    }
}
