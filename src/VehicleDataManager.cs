/*
 * Holds per-vehicle upgrade and unlock data for 11 vehicles, indexed by casting VehiclesEnum to
 * int. Init fills the table from hard-coded starting values; CurrentVehicle is the one in use and
 * ChoiseVehicle the one selected, with a selection becoming current only when unlocked.
 * CarSimpleProperty models one upgradeable stat whose price grows linearly with each upgrade, and
 * VehicleProperty groups three such stats with unlock state, a main color index and a color lock
 * table.
 */
using System;
using UnityEngine;



/// <summary>
/// 汽车属性管理器
/// </summary>
[Serializable]
public class VehicleDataManager
{
    /// <summary>
    /// 汽车属性数值类
    /// </summary>
    public VehicleProperty[] vehicleProperty;

    /// <summary>
    /// Vehicle in use; changes only through the CurrentVehicle setter, which the ChoiseVehicle
    /// setter calls for unlocked vehicles.
    /// </summary>
    VehiclesEnum currentVehicle;
    VehiclesEnum choiseVehicle;

    public VehiclesEnum CurrentVehicle
    {
        get
        {
            return currentVehicle;
        }

        set
        {
            currentVehicle = value;
        }
    }

    /// <summary>
    /// Stores the selection first, so it is kept even for a locked vehicle, and copies it to
    /// CurrentVehicle only when unlocked. Example: choosing a locked Car2 leaves CurrentVehicle as
    /// before; after UnLockChoiseCar the current vehicle still does not change until ChoiseVehicle
    /// is set again.
    /// </summary>
    public VehiclesEnum ChoiseVehicle
    {
        get
        {
            return choiseVehicle;
        }

        set
        {
            choiseVehicle = value;
            VehicleProperty property = GetChoiseVehicleProperty();
            if (property.isUnLocked)
            {
                CurrentVehicle = choiseVehicle;
            }
        }
    }

    /// <summary>
    /// Must run before any getter or the ChoiseVehicle setter, which index this array. The loop
    /// casts 0 to 10 to VehiclesEnum, so entry i belongs to enum value i, and calling Init again
    /// rebuilds every entry and discards upgrades and unlocks.
    /// </summary>
    public void Init()
    {
        vehicleProperty = new VehicleProperty[11];
        for (int i = 0; i < vehicleProperty.Length; i++)
        {
            vehicleProperty[i] = GetVehicleProperty((VehiclesEnum)i);
        }
    }
    /// <summary>
    /// In every case control and brake cap at 25, speed rises 10 and control or brake 5 per
    /// upgrade, and the first upgrade costs 500 with each later one 500 more; the speed cap is 120,
    /// 125 or 130.
    /// </summary>
    VehicleProperty GetVehicleProperty(VehiclesEnum vehicle)
    {
        VehicleProperty p = new VehicleProperty();
        p.minSpeed = 25;
        switch (vehicle)
        {
            case VehiclesEnum.Car0:
                // Car0 and Car1 start unlocked and free; the rest start locked with prices from
                // 2000 to 5000.
                p.isUnLocked = true;
                // Unity's integer Random.Range excludes the upper bound: Car0 gets a color index
                // from 1 to 3, every other case one from 0 to 3, drawn again whenever Init
                // rebuilds the table.
                p.MainColor = UnityEngine.Random.Range(1, 4);
                p.unLockNeedMoney = 0;

                p.maxSpeed.max = 120;
                p.maxSpeed.current = 90;
                p.maxSpeed.upgradeCoefficient = 10;
                p.maxSpeed.upgradeNeedMoney = 500;
                p.maxSpeed.upgradeNeedMoneyCoefficient = 500;

                p.control.max = 25;
                p.control.current = 15;
                p.control.upgradeCoefficient = 5;
                p.control.upgradeNeedMoney = 500;
                p.control.upgradeNeedMoneyCoefficient = 500;

                p.brake.max = 25;
                p.brake.current = 15;
                p.brake.upgradeCoefficient = 5;
                p.brake.upgradeNeedMoney = 500;
                p.brake.upgradeNeedMoneyCoefficient = 500;
                break;
            case VehiclesEnum.Car1:
                p.isUnLocked = true;
                p.MainColor = UnityEngine.Random.Range(0, 4);
                p.unLockNeedMoney = 0;

                p.maxSpeed.max = 125;
                p.maxSpeed.current = 85;
                p.maxSpeed.upgradeCoefficient = 10;
                p.maxSpeed.upgradeNeedMoney = 500;
                p.maxSpeed.upgradeNeedMoneyCoefficient = 500;

                p.control.max = 25;
                p.control.current = 15;
                p.control.upgradeCoefficient = 5;
                p.control.upgradeNeedMoney = 500;
                p.control.upgradeNeedMoneyCoefficient = 500;

                p.brake.max = 25;
                p.brake.current = 20;
                p.brake.upgradeCoefficient = 5;
                p.brake.upgradeNeedMoney = 500;
                p.brake.upgradeNeedMoneyCoefficient = 500;

                break;
            case VehiclesEnum.Car2:
                p.isUnLocked = false;
                p.MainColor = UnityEngine.Random.Range(0, 4);
                p.unLockNeedMoney = 2000;

                p.maxSpeed.max = 130;
                p.maxSpeed.current = 95;
                p.maxSpeed.upgradeCoefficient = 10;
                p.maxSpeed.upgradeNeedMoney = 500;
                p.maxSpeed.upgradeNeedMoneyCoefficient = 500;

                p.control.max = 25;
                p.control.current = 20;
                p.control.upgradeCoefficient = 5;
                p.control.upgradeNeedMoney = 500;
                p.control.upgradeNeedMoneyCoefficient = 500;

                p.brake.max = 25;
                p.brake.current = 18;
                p.brake.upgradeCoefficient = 5;
                p.brake.upgradeNeedMoney = 500;
                p.brake.upgradeNeedMoneyCoefficient = 500;

                break;
            case VehiclesEnum.Car3:
                p.isUnLocked = false;
                p.MainColor = UnityEngine.Random.Range(0, 4);
                p.unLockNeedMoney = 3000;

                p.maxSpeed.max = 120;
                p.maxSpeed.current = 85;
                p.maxSpeed.upgradeCoefficient = 10;
                p.maxSpeed.upgradeNeedMoney = 500;
                p.maxSpeed.upgradeNeedMoneyCoefficient = 500;

                p.control.max = 25;
                p.control.current = 15;
                p.control.upgradeCoefficient = 5;
                p.control.upgradeNeedMoney = 500;
                p.control.upgradeNeedMoneyCoefficient = 500;

                p.brake.max = 25;
                p.brake.current = 15;
                p.brake.upgradeCoefficient = 5;
                p.brake.upgradeNeedMoney = 500;
                p.brake.upgradeNeedMoneyCoefficient = 500;
                break;
            case VehiclesEnum.Car4:
                p.isUnLocked = false;
                p.MainColor = UnityEngine.Random.Range(0, 4);
                p.unLockNeedMoney = 4000;

                p.maxSpeed.max = 120;
                p.maxSpeed.current = 85;
                p.maxSpeed.upgradeCoefficient = 10;
                p.maxSpeed.upgradeNeedMoney = 500;
                p.maxSpeed.upgradeNeedMoneyCoefficient = 500;

                p.control.max = 25;
                p.control.current = 12;
                p.control.upgradeCoefficient = 5;
                p.control.upgradeNeedMoney = 500;
                p.control.upgradeNeedMoneyCoefficient = 500;

                p.brake.max = 25;
                p.brake.current = 18;
                p.brake.upgradeCoefficient = 5;
                p.brake.upgradeNeedMoney = 500;
                p.brake.upgradeNeedMoneyCoefficient = 500;
                break;
            case VehiclesEnum.Car5:
                p.isUnLocked = false;
                p.MainColor = UnityEngine.Random.Range(0, 4);
                p.unLockNeedMoney = 4000;

                p.maxSpeed.max = 120;
                p.maxSpeed.current = 87;
                p.maxSpeed.upgradeCoefficient = 10;
                p.maxSpeed.upgradeNeedMoney = 500;
                p.maxSpeed.upgradeNeedMoneyCoefficient = 500;

                p.control.max = 25;
                p.control.current = 20;
                p.control.upgradeCoefficient = 5;
                p.control.upgradeNeedMoney = 500;
                p.control.upgradeNeedMoneyCoefficient = 500;

                p.brake.max = 25;
                p.brake.current = 20;
                p.brake.upgradeCoefficient = 5;
                p.brake.upgradeNeedMoney = 500;
                p.brake.upgradeNeedMoneyCoefficient = 500;
                break;
            case VehiclesEnum.Car6:
                p.isUnLocked = false;
                p.MainColor = UnityEngine.Random.Range(0, 4);
                p.unLockNeedMoney = 5000;

                p.maxSpeed.max = 120;
                p.maxSpeed.current = 90;
                p.maxSpeed.upgradeCoefficient = 10;
                p.maxSpeed.upgradeNeedMoney = 500;
                p.maxSpeed.upgradeNeedMoneyCoefficient = 500;

                p.control.max = 25;
                p.control.current = 12;
                p.control.upgradeCoefficient = 5;
                p.control.upgradeNeedMoney = 500;
                p.control.upgradeNeedMoneyCoefficient = 500;

                p.brake.max = 25;
                p.brake.current = 15;
                p.brake.upgradeCoefficient = 5;
                p.brake.upgradeNeedMoney = 500;
                p.brake.upgradeNeedMoneyCoefficient = 500;
                break;
            case VehiclesEnum.Car7:
                p.isUnLocked = false;
                p.MainColor = UnityEngine.Random.Range(0, 4);
                p.unLockNeedMoney = 3000;

                p.maxSpeed.max = 120;
                p.maxSpeed.current = 90;
                p.maxSpeed.upgradeCoefficient = 10;
                p.maxSpeed.upgradeNeedMoney = 500;
                p.maxSpeed.upgradeNeedMoneyCoefficient = 500;

                p.control.max = 25;
                p.control.current = 15;
                p.control.upgradeCoefficient = 5;
                p.control.upgradeNeedMoney = 500;
                p.control.upgradeNeedMoneyCoefficient = 500;

                p.brake.max = 25;
                p.brake.current = 15;
                p.brake.upgradeCoefficient = 5;
                p.brake.upgradeNeedMoney = 500;
                p.brake.upgradeNeedMoneyCoefficient = 500;
                break;
            case VehiclesEnum.Car8:
                p.isUnLocked = false;
                p.MainColor = UnityEngine.Random.Range(0, 4);
                p.unLockNeedMoney = 3000;

                p.maxSpeed.max = 120;
                p.maxSpeed.current = 90;
                p.maxSpeed.upgradeCoefficient = 10;
                p.maxSpeed.upgradeNeedMoney = 500;
                p.maxSpeed.upgradeNeedMoneyCoefficient = 500;

                p.control.max = 25;
                p.control.current = 15;
                p.control.upgradeCoefficient = 5;
                p.control.upgradeNeedMoney = 500;
                p.control.upgradeNeedMoneyCoefficient = 500;

                p.brake.max = 25;
                p.brake.current = 15;
                p.brake.upgradeCoefficient = 5;
                p.brake.upgradeNeedMoney = 500;
                p.brake.upgradeNeedMoneyCoefficient = 500;
                break;
            case VehiclesEnum.Car9:
                p.isUnLocked = false;
                p.MainColor = UnityEngine.Random.Range(0, 4);
                p.unLockNeedMoney = 3500;

                p.maxSpeed.max = 120;
                p.maxSpeed.current = 90;
                p.maxSpeed.upgradeCoefficient = 10;
                p.maxSpeed.upgradeNeedMoney = 500;
                p.maxSpeed.upgradeNeedMoneyCoefficient = 500;

                p.control.max = 25;
                p.control.current = 15;
                p.control.upgradeCoefficient = 5;
                p.control.upgradeNeedMoney = 500;
                p.control.upgradeNeedMoneyCoefficient = 500;

                p.brake.max = 25;
                p.brake.current = 15;
                p.brake.upgradeCoefficient = 5;
                p.brake.upgradeNeedMoney = 500;
                p.brake.upgradeNeedMoneyCoefficient = 500;
                break;
            case VehiclesEnum.Car10:
                p.isUnLocked = false;
                p.MainColor = UnityEngine.Random.Range(0, 4);
                p.unLockNeedMoney = 3500;

                p.maxSpeed.max = 120;
                p.maxSpeed.current = 90;
                p.maxSpeed.upgradeCoefficient = 10;
                p.maxSpeed.upgradeNeedMoney = 500;
                p.maxSpeed.upgradeNeedMoneyCoefficient = 500;

                p.control.max = 25;
                p.control.current = 15;
                p.control.upgradeCoefficient = 5;
                p.control.upgradeNeedMoney = 500;
                p.control.upgradeNeedMoneyCoefficient = 500;

                p.brake.max = 25;
                p.brake.current = 15;
                p.brake.upgradeCoefficient = 5;
                p.brake.upgradeNeedMoney = 500;
                p.brake.upgradeNeedMoneyCoefficient = 500;
                break;
            // An enum value without a case keeps the constructor defaults: unlocked, price 1500
            // and zeroed upgrade stats.
            default:
                break;
        }
        return p;
    }

    /// <summary>
    /// Both getters index by enum value and need Init first; an enum value past 10 is outside the
    /// array.
    /// </summary>
    public VehicleProperty GetCurrentVehicleProperty()
    {
        return vehicleProperty[(int)currentVehicle];
    }
    public VehicleProperty GetChoiseVehicleProperty()
    {
        return vehicleProperty[(int)choiseVehicle];
    }

    /// <summary>
    /// 解锁目前选择的汽车属性
    /// </summary>
    public void UnLockChoiseCar()
    {
        // Unlocks the selected entry only; CurrentVehicle is not updated here.
        GetChoiseVehicleProperty().isUnLocked = true;
    }

}
/// <summary>
/// 汽车的属性类
/// </summary>
[Serializable]
public class CarSimpleProperty
{
    /// <summary>
    /// Upgrade does not read max; current is raised by upgradeCoefficient whatever its level.
    /// </summary>
    public float max;
    public float current;
    public float upgradeCoefficient;
    public float upgradeNeedMoney;//需要钻石升级
    public float upgradeNeedMoneyCoefficient;//钻石花费系数

    /// <summary>
    /// 汽车属性升级
    /// </summary>
    public void Upgrade(out float usedMoney)
    {
        // Returns the price before raising it. Example: Car0 speed at 90, step 10, price 500,
        // price step 500; the first upgrade charges 500 and gives 100 with the next price 1000,
        // the second charges 1000 and gives 110.
        usedMoney = upgradeNeedMoney;
        current += upgradeCoefficient;
        upgradeNeedMoney += upgradeNeedMoneyCoefficient;
    }
}

/// <summary>
/// 车辆数值属性类
/// </summary>
[Serializable]
public class VehicleProperty
{
    /// <summary>
    /// Set to true by the constructor; GetVehicleProperty overrides it per vehicle.
    /// </summary>
    public bool isUnLocked;


    /// <summary>
    /// Stored as given through MainColor; not checked against the color table.
    /// </summary>
    int mainColorIndex;
    /// <summary>
    /// 颜色属性的数组
    /// </summary>
    CarColorProperty[] carColorPropertys;

    public CarSimpleProperty maxSpeed;
    public CarSimpleProperty control;
    public CarSimpleProperty brake;

    /// <summary>
    /// minSpeed is 25 in every path: initializer, constructor and GetVehicleProperty.
    /// </summary>
    public float minSpeed = 25;

    public int unLockNeedMoney = 1500;

    /// <summary>
    /// The field initializers and the constructor set the same defaults. The color table size comes
    /// from CarColorData's default colors and must hold at least four entries, since indices 0 to 3
    /// are set here: 0 and 1 unlocked, 2 and 3 locked; entries beyond 3 are not set.
    /// </summary>
    public VehicleProperty()
    {
        isUnLocked = true;
        minSpeed = 25;
        unLockNeedMoney = 1500;
        maxSpeed = new CarSimpleProperty();
        control = new CarSimpleProperty();
        brake = new CarSimpleProperty();

        //初始化颜色属性表
        carColorPropertys = new CarColorProperty[(CarColorData.Instance().defaultColors.Length)];
        carColorPropertys[0].index = 0;
        carColorPropertys[0].isLock = false;

        carColorPropertys[1].index = 1;
        carColorPropertys[1].isLock = false;

        carColorPropertys[2].index = 2;
        carColorPropertys[3].index = 3;

        carColorPropertys[2].isLock = true;
        carColorPropertys[3].isLock = true;

    }
    //ProtectionScreen颜色数组的下标是否代表的颜色解锁
    public bool isColorIndexIsLocked(int index)
    {
        //解锁颜色返回为false,未解锁颜色返回为true
        return carColorPropertys[index].isLock;
    }
    //修改ProtectionScreen颜色数组的下标为index的颜色属性为解锁  
    public void UnLockColorByIndex(int index)
    {
        // Only clears the lock; index must lie within the table sized in the constructor, and
        // isColorIndexIsLocked reports that index as unlocked afterward.
        carColorPropertys[index].isLock = false;
    }
    // Default color  
    public int MainColor
    {
        get
        {
            return mainColorIndex;
        }
        set
        {
            mainColorIndex = value;
        }
    }


    public void UnLock()
    {
        // Same effect as UnLockChoiseCar in the manager, applied to this entry directly.
        isUnLocked = true;
    }
}
