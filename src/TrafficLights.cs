/*
 * Shows one of three light states from a three-frame texture strip and checks player directions
 * against it. Awake caches the renderer, Start hands this light to its three triggers, and each
 * enable picks a new state at random.
 */
using UnityEngine;

public class TrafficLights : MonoBehaviour
{
    public TrafficLightType lightType;

    public TrafficLightTrigger LeftTrigger;
    public TrafficLightTrigger StraightTrigger;
    public TrafficLightTrigger RightTrigger;

    private Renderer renderer;

    void Awake()
    {
        renderer = GetComponent<Renderer>();
    }

    void Start()
    {
        LeftTrigger.Init(this);
        StraightTrigger.Init(this);
        RightTrigger.Init(this);
    }

    void OnEnable()
    {
        Vector2 scaleExp = new Vector2(0.33f,1);
        // Shows one third of the texture width at a time, and the offset then picks which third is
        // visible.
        renderer.material.SetTextureScale("_MainTex", scaleExp);

        // The integer overload excludes 2, so only the enum's first two values can be drawn.
        lightType = (TrafficLightType)Random.Range(0, 2);
        ShowLight(lightType);
    }

    private void ShowLight(TrafficLightType light)
    {
        Vector2 offsetExp = new Vector2(0,0);
        switch (light)
        {
            case TrafficLightType.GoStraight:
                // Offsets of 0, 0.333 and 0.666 select the left, middle and right frame; any other
                // value leaves the offset at 0.
                offsetExp.Set(0.333f, 0);
                break;
            case TrafficLightType.TurnLeft:
                offsetExp.Set(0, 0);
                break;
            case TrafficLightType.TurnRight:
                offsetExp.Set(0.666f, 0);
                break;
            default:
                break;
        }
        // Reading renderer.material gives this renderer its own material copy, so other lights
        // keep their own textures.
        renderer.material.SetTextureOffset("_MainTex", offsetExp);
    }

    //是否符合当前的红绿灯状态
    public void TriggedDirection(TrafficLightType t)
    {
        // A mismatch only logs an error.
        if (t != lightType)
        {
            Debug.LogError("游戏方向错误~~！！弹出游戏失败界面");
        }
    }

}
