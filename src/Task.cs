/*
 * Describes one driving task and decides, from elapsed time and distance driven, whether it is
 * complete, using the rule that taskType picks.
 */
using UnityEngine;

public class Task
{
    public TaskType taskType;
    public float time = 60;
    public float distance = 1000;//距离
    public int collectGoldCount = 100;
    public int award = 200;

    public bool isTaskCompletion(float _useTime, float _driveDistance)
    {
        bool isTaskCompletion = false ;
        // Null and any unlisted type pass at once, and Distance and Time pass once their limit is
        // reached. TimeAndDistance needs both conditions strictly: with time 400 and distance
        // 12000, 12001 units at 399 s passes, but exactly 12000 units, or exactly 400 s, fails.
        switch (taskType)
        {
            case TaskType.Null:
                isTaskCompletion = true;
            break;
            case TaskType.Distance:
                if (_driveDistance >= distance)
                {
                    isTaskCompletion = true;
                }
            break;
            case TaskType.Time:
                if (_useTime >= time)
                {
                    isTaskCompletion = true;
                }
                break;
            case TaskType.TimeAndDistance:
                if (_useTime < time&& _driveDistance > distance)
                {
                    isTaskCompletion = true;
                }
                break;
        default:
                isTaskCompletion = true;
            break;
        }
        return isTaskCompletion;
     }
}
