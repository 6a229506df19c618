/*
 * Drives the car-selection screen: paging buttons step through the cars through ChoiseCarManager,
 * and after every change RefreshOther updates the stats panel, the lock button and the colour
 * buttons for the car being browsed. Start sets the initial enabled state of the paging buttons
 * from the current vehicle's position in the list.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 选择车界面管理者
/// </summary>
public class ChoiseCarCenterManager : MonoBehaviour 
{

    public ChoiseCarPageButton pageUpButton;
    public ChoiseCarPageButton pageDownButton;
    public CarPropertyPanel carPropertyPanel;
    public CarLockButton carLockedImageObj;
    
    /// <summary>
    /// Cached in Start, but RefreshOther fetches it again if it is still null, because OnEnable
    /// runs before Start.
    /// </summary>
    private ChoiseColorButtonManager choiseColorButtonManager;

    void Start()
    {
        choiseColorButtonManager = ChoiseColorButtonManager.instance;

        // The vehicle enum value is used as its position in the car list, so index 0 is the first
        // car and MaxCarCount-1 is the last.
        int vehicleTypeIndex = (int)GameData.Instance().vehicleDataManager.CurrentVehicle;
        // At the first car only "down" is usable, and at the last car only "up". Any car in
        // between enables both.
        if(vehicleTypeIndex ==0)
        {
            pageUpButton.Refresh(false);
            pageDownButton.Refresh(true);
        }
        else if(vehicleTypeIndex == ChoiseCarManager.instance.MaxCarCount-1)
        {
            pageUpButton.Refresh(true);
            pageDownButton.Refresh(false);
        }
        else
        {
            pageUpButton.Refresh(true);
            pageDownButton.Refresh(true);
        }
        
    }

    void OnEnable()
    {
        RefreshOther();
    }

    public void OnPageUp()
    {
        ButtonAudioManager.instance.PlayButtonSoundEffect();
        // ShowLast returns true at the first car, so the up button is then disabled.
        var isFirstCarShown =  ChoiseCarManager.instance.ShowLast();
        pageUpButton.Refresh(!isFirstCarShown);
        pageDownButton.Refresh(true);

        RefreshOther();
    }

    public void OnPageDown()
    {
        ButtonAudioManager.instance.PlayButtonSoundEffect();
        // ShowNext returns true when the last car is reached, which disables the down button;
        // moving down always re-enables up.
        var isLastCarShown = ChoiseCarManager.instance.ShowNext();
        pageUpButton.Refresh(true);
        pageDownButton.Refresh(!isLastCarShown);

        RefreshOther();
    }

    /// <summary>
    /// 刷新其他
    /// </summary>
    public void RefreshOther()
    {
        // The panel, lock button and colour buttons all read the car being browsed from
        // vehicleDataManager, so they stay in step after a page change.
        carPropertyPanel.Refresh();
        var vehicleProperty = GameData.Instance().vehicleDataManager.GetChoiseVehicleProperty();
        carLockedImageObj.Init(vehicleProperty);

        if(choiseColorButtonManager== null)
        {
            choiseColorButtonManager = ChoiseColorButtonManager.instance;
        }

        if(choiseColorButtonManager)
        {
            // false makes the colour box snap to the car's main colour instead of tweening there.
            choiseColorButtonManager.Refresh(false);
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
