/*
 * Turns the on-screen steering wheel and the brake and pedal touch events into RCC inputs. Event
 * handlers set gas, brake and handbrake fields. Update copies those fields, plus the wheel value
 * as steering, into the RCC controller on the same GameObject every frame. Handlers are subscribed
 * in OnEnable and removed in OnDisable, so StartGame and GameOver switch both writing and event
 * handling when they toggle enabled.
 */
using UnityEngine;
using InfiniteRunner;
using InfiniteRunner.Game;

public class CarInputController : MonoBehaviour
{
    public static CarInputController instance;

    RCC_CarControllerV3 vehicleControllerV3;
    float wheelInput;
    float pandelBrake;

    public MyCarWheel carWheel;
    public Transform t_CarWheel;
    public Transform m_brakeLight;

    float brakeInput;
    float handbrakeInput;
    float forwardSpeed = 10;
    float maxDelta = 30;
    float gasInput = 0.3f;

    float minForwardSpeed = 25;
    float maxForwardSpeed = 100;

    

    public void Awake()
    {
        instance = this;
        // If no widget exists at this path, carWheel stays null and steering keeps its last value,
        // 0 at first.
        if (GameObject.Find("EasyTouchUIControllers/Wheel"))
        {
            carWheel = GameObject.Find("EasyTouchUIControllers/Wheel").GetComponent<MyCarWheel>();
        }
        else
        {
            carWheel = null;
        }
        if (m_brakeLight)
            m_brakeLight.gameObject.SetActive(false);
    }

    void Start()
    {
        vehicleControllerV3 = this.GetComponent<RCC_CarControllerV3>();
        // Dividing by 3.6 converts km/h to m/s: 25 becomes about 6.94.
        forwardSpeed = minForwardSpeed / 3.6f;
    }

    public void StartGame()
    {
        this.enabled = true;
    }

    public void GameOver()
    {
        this.enabled = false;
    }

    public void ResetValue()
    {
        forwardSpeed = minForwardSpeed / 3.6f;
        gasInput = 0.1f;
        brakeInput = 0;
        handbrakeInput = 0;
    }

    public void Update()
    {
        if (carWheel)
        {
            wheelInput = carWheel.OutputValue;
            // The on-screen wheel rolls -340 degrees per unit of output, so 0.5 gives -170.
            t_CarWheel.rotation = Quaternion.Euler(
                t_CarWheel.rotation.eulerAngles.x,
                t_CarWheel.rotation.eulerAngles.y,
               (-carWheel.OutputValue * 340));

        }

        if (vehicleControllerV3)
        {
            vehicleControllerV3.steerInput = wheelInput;
        }
        vehicleControllerV3.gasInput = gasInput;
        vehicleControllerV3.brakeInput = brakeInput;
        vehicleControllerV3.handbrakeInput = handbrakeInput;

    }

    void OnEnable()
    {
        //Brake
        MyCarBrake.OnTouchStart += OnBrakeStart;
        MyCarBrake.OnTouchDown += OnBrakeDown;
        MyCarBrake.OnTouchUp += OnBrakeUp;

        //padel
        MyPadelDrag.OnTouchStart += OnPandelStart;
        MyPadelDrag.OnTouchDown += OnPandelDown;
        MyPadelDrag.OnTouchUp += OnPandelUp;
    }

    void OnDisable()
    {
        //Brake
        MyCarBrake.OnTouchStart -= OnBrakeStart;
        MyCarBrake.OnTouchDown -= OnBrakeDown;
        MyCarBrake.OnTouchUp -= OnBrakeUp;

        //padel
        MyPadelDrag.OnTouchStart -= OnPandelStart;
        MyPadelDrag.OnTouchDown -= OnPandelDown;
        MyPadelDrag.OnTouchUp -= OnPandelUp;

    }

    void OnBrakeStart()
    {
        gasInput = 0;
        // Speed is zeroed directly on the RCC controller as well as cutting gas.
        vehicleControllerV3.speed = 0;
        if (m_brakeLight)
            m_brakeLight.gameObject.SetActive(true);
    }

    void OnBrakeDown()
    {
        // Moving forward faster than 0.1 uses the handbrake, reversing gets a 0.4 brake, and any
        // other state gets full brake.
        if (vehicleControllerV3.speed > 0.1f && vehicleControllerV3.direction == 1)
        {
            handbrakeInput = 1;
            brakeInput = 0;
        }
        else if (vehicleControllerV3.direction == -1)
        {
            brakeInput = 0.4f;
        }
        else
        {
            brakeInput = 1;
            handbrakeInput = 0;
        }
    }

    void OnBrakeUp()
    {
        // Releasing the brake returns to the 0.3 cruising throttle.
        gasInput = 0.3f;
        handbrakeInput = 0;
        brakeInput = 0;

        if (m_brakeLight)
            m_brakeLight.gameObject.SetActive(false);
    }


    void OnPandelStart()
    {
        // Pedal gas is 0.4 on touch, 0.7 while held and 0.5 on release, so after pedaling the car
        // keeps more throttle than the 0.3 default.
        maxDelta = 5;
        gasInput = 0.4f;
        brakeInput = 0;
        handbrakeInput = 0;
    }

    void OnPandelDown()
    {
        gasInput = 0.7f;
    }

    void OnPandelUp()
    {
        gasInput = 0.5f;
    }
}
