using UnityEngine;

/// <summary>
/// 仪表盘管理者
/// </summary>
 public class DashBoardManager : MonoBehaviour
{
    private RCC_CarControllerV3 m_VehicleControllerV3;

    // Speedometer needle2
    public DashBoardPointer carSpeed;
    public DashBoardPointer rotateSpeed;

    // Use this for initialization
    void Start()
    {
        // With no CarGameManager the controller stays null and Update moves no needles.
        if (CarGameManager.instance)
        {
            m_VehicleControllerV3 = CarGameManager.instance.m_VehicleControllerV3;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_VehicleControllerV3)
        {
            float speed = m_VehicleControllerV3.speed;
            // Both needles are driven every frame with raw values; each pointer clamps them to its
            // own range.
            carSpeed.setValue(speed);

            var rpm = m_VehicleControllerV3.engineRPM;
            rotateSpeed.setValue(rpm);
        }
    }
}
