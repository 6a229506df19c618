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
    /// <param name="a">角度</param>
    /// <param name="min">最小角度</param>
    /// <param name="max">最大角度</param>
    /// <returns></returns>
    public static float ClampAngle(float a, float min, float max)
    {
        while (max < min) max += 360;
        while (a > max) a -= 360;
        while (a < min) a += 360;
        // The loops wrap a into [min, min+360). If it still lies past max, the nearer bound wins:
        // on 5..85, 300 (that is, -60) returns 5.
        if (a > max)
        {
            if ((a - (max + min) * 0.5f) < 180)
                return max;
            else
                return min;
        }
        else
            return a;
    }
}
