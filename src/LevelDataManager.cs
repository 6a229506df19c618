/*
 * Accumulates one run's distance, time and collected gold; ResetValues zeroes all three, and
 * nothing here saves them.
 */
using UnityEngine;

public class LevelDataManager
{
    //记录里程数
    public float allMileage;
    public float allTime;
    public int collectGoldCount;

    public void ResetValues()
    {
        allMileage = 0;
        allTime = 0;
        collectGoldCount = 0;
    }

    //记录行驶距离
    public void AddMoveDistance(float md)
    {
        Debug.Log("AddMoveDistance md = " + md);
        // Logs every call before adding, so each distance increment appears in the console.
        allMileage += md;
    }

    public void AddUseTime(float time)
    {
        allTime += time;
    }

    public void AddCollectedGoldCount(int count)
    {
        collectGoldCount += count;
    }

}
