/*
 * Tweens three sliders to show the speed, control and brake values of the car being browsed,
 * scaled from each property's current value.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 汽车性能属性界面
/// </summary>
public class CarPropertyPanel : MonoBehaviour 
{       
    public Slider powerSlider;
    public Slider controlSlider;
    public Slider brakeSlider;

    void Start () 
    {
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void Refresh()
    {
        var vehicleProperty = GameData.Instance().vehicleDataManager.GetChoiseVehicleProperty();
        float power = vehicleProperty.maxSpeed.current;
        float control = vehicleProperty.control.current;
        float brake = vehicleProperty.brake.current;

        // The speed is divided by 300, and control and brake by 50; for example, a current max
        // speed of 150 gives a slider target of 0.5.
        float powerEndValue = power/300f;
        float controlEndValue = control/50;
        float brakeEndValue = brake/50f;
        float duration =0.5f;
        // Each slider moves to its new value over half a second instead of jumping.
        powerSlider.DOValue(powerEndValue,duration);
        controlSlider.DOValue(controlEndValue,duration);
        brakeSlider.DOValue(brakeEndValue,duration);
    }
}
