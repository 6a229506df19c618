/// <summary>
/// The cars in garage order. The values index VehicleDataManager.vehicleProperty and the car
/// prefab arrays, so the order must match theirs.
/// </summary>
public enum VehiclesEnum
{
    Car0,
    Car1,
    Car2,
    Car3,
    Car4,
    Car5,
    Car6,
    Car7,
    Car8,
    Car9,
    Car10
}
