using UnityEngine;

public class XQTools
{
    /// <summary>
    /// Logs every element of a jagged array, one line each.
    /// </summary>
    public static void Print(int[][] nums)
    {
        for (int i = 0; i < nums.Length; i++)
            for (int j = 0; j < nums[i].Length; j++)
                Debug.Log("nums[" + i + "][" + j + "] = " + nums[i][j]);
    }

    /// <summary>
    /// 角度限位
    /// </summary>
    /// <param name="angle">角度</param>
    /// <param name="min">最小角度</param>
    /// <param name="max">最大角度</param>
    /// <returns></returns>
    public static float ClampAngle(float angle, float min, float max)
    {
        while (max < min) max += 360;
        while (angle > max) angle -= 360;
        while (angle < min) angle += 360;
        // The loops wrap the angle into [min, min+360). If it still lies past max, the nearer
        // bound wins: on 5..85, 300 (that is, -60) returns 5.
        if (angle > max)
        {
            if ((angle - (max + min) * 0.5f) < 180)
                return max;
            else
                return min;
        }
        else
            return angle;
    }
}
