/*
 * Static settings read by the brake, pedal and wheel: alpha and scale ranges for press feedback,
 * the greyed-out alpha and the control side.
 */
using UnityEngine;
public class PlayerControlConfig
{
    public static float minAlpha = 0.6f; //小油门透明度
    public static float maxAlpha = 1.0f; //大油门透明度
    public static float minScale = 0.8f; //小油门缩放
    public static float maxScale = 1.0f; //大油门缩放
    public static float NotActivatedAlpha;//手柄置灰透明度
    public static float MinBrakeValue = 0.3f;//最小刹车值
    public static PlayerControlDirection playerControlDirection;//玩家控制方向(左右)
}
