/*
 * Shows one car model at a time on the car selection screen and stores the chosen vehicle and its
 * colour in GameData. Start and RefreshCurrentVehicle show the current vehicle. ShowLast and
 * ShowNext step the index with clamping and go through ShowCarModel. ShowCarModel saves the
 * choice, reapplies that vehicle's stored main colour, and refreshes the colour buttons and the
 * main panel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using VacuumShaders.TerrainToMesh;

public class ChoiseCarManager : MonoBehaviour
{
    public static ChoiseCarManager instance;

    //小车模型
    public Transform[] carModels;

    //当前选中的小车索引
    public int choiseIndex;

    //小车模型(数目)
    public int MaxCarCount = 7;

    void Awake()
    {
        //设置系统
        SystemSetting();

        instance = this;
    }

    private void SystemSetting()
    {
        // QualitySettings are global, so these four close-fit shadow cascades apply to the whole
        // application from Awake onward.
        QualitySettings.shadowCascades = 4;
        QualitySettings.shadowProjection = ShadowProjection.CloseFit;
    }

    // Use this for initialization
    void Start()
    {
        choiseIndex = (int)GameData.Instance().vehicleDataManager.CurrentVehicle;
        HideAllCarModel();

        //显示已选车辆模型
        carModels[choiseIndex].gameObject.SetActive(true);

        // The array length replaces the inspector count, so ShowNext clamps to the real number of
        // models.
        MaxCarCount = carModels.Length;
    }

    /// <summary>
    /// 隐藏所有的小车模型
    /// </summary>
    private void HideAllCarModel()
    {
        for (int i = 0; i < carModels.Length; i++)
        {
            carModels[i].gameObject.SetActive(false);
        }
    }

    //显示指定小车模型
    public void ShowCarModel(int index)
    {
        carModels[choiseIndex].gameObject.SetActive(false);

        choiseIndex = index;
        carModels[choiseIndex].gameObject.SetActive(true);

        //保存数据
        GameData.Instance().vehicleDataManager.ChoiseVehicle = (VehiclesEnum)choiseIndex;
        GameData.Instance().SaveVehicleData();


        //调用换色换皮
        int mainColor = GameData.Instance().vehicleDataManager.GetChoiseVehicleProperty().MainColor;
        // The new vehicle's saved colour index is reapplied through SetColor, which saves vehicle
        // data again.
        SetColor(mainColor);
        //更新刷新
        ChoiseColorButtonManager.instance.Refresh(true);
        MainPlaneUIManager.Instance.RefreshButton();


    }

    /// <summary>
    /// 刷新当前车辆模型
    /// </summary>
    public void RefreshCurrentVehicle()
    {
        choiseIndex = (int)GameData.Instance().vehicleDataManager.CurrentVehicle;
        HideAllCarModel();
        //显示已选车辆模型
        carModels[choiseIndex].gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示上一辆小车
    /// </summary>
    public bool ShowLast()
    {
        bool isFirstCar = false;
        int currentIndex = choiseIndex;
        // At the first car the index stays at 0, but ShowCarModel is still called. For example,
        // from index 1 it shows car 0 and returns true.
        if (currentIndex - 1 >= 0)
        {
            currentIndex--;
        }

        ShowCarModel(currentIndex);
        if (currentIndex <= 0)
        {
            isFirstCar = true;
        }
        return isFirstCar;
    }

    /// <summary>
    /// 显示下一辆小车
    /// </summary>
    public bool ShowNext()
    {
        bool isLastCar = false;
        int currentIndex = choiseIndex;
        // With 7 models, index 5 moves to 6 and returns true; at 6 it stays there and returns true
        // again.
        if (currentIndex + 1 < MaxCarCount)
        {
            currentIndex++;
        }

        ShowCarModel(currentIndex);
        if (currentIndex >= (MaxCarCount - 1))
        {
            isLastCar = true;
        }
        return isLastCar;
    }

    //设置小车颜色
    public void SetColor(int colorIndex)
    {
        // colorIndex must be a valid index into CarColorData's defaultColors, and the shown model
        // needs a PlayerCarColor component.
        Color defaultColor = CarColorData.Instance().defaultColors[colorIndex];
        carModels[choiseIndex].GetComponent<PlayerCarColor>().SetColor(defaultColor);
        GameData.Instance().vehicleDataManager.GetChoiseVehicleProperty().MainColor = colorIndex;
        GameData.Instance().SaveVehicleData();
    }
}
