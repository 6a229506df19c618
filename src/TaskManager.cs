/*
 * Builds a fixed table of six tasks when constructed and hands out a random one on request. The
 * same Task objects are returned each time, so changes made to a returned task carry over to later
 * draws.
 */
using UnityEngine;

public class TaskManager
{
    private Task[] taskList ;

    public TaskManager()
    {
        taskList = new Task[6];
        Init();
    }

    private void Init()
    {
        for (int i = 0;i < taskList.Length ; i++)
        {
            // Only indices 0 to 5 have settings, so any extra slot would get a task that keeps
            // Task's field defaults.
            taskList[i] = GetTaskByIndex(i);
        }
    }

    public Task GetTaskRandom()
    {
        // The integer overload excludes the upper bound, so each of the six tasks has equal odds.
        int index = Random.Range(0,taskList.Length);
        return taskList[index];
    }

    private Task GetTaskByIndex(int i)
    {
        Task task = new Task();
        switch(i)
        {
            case 0:
            task.taskType = TaskType.TimeAndDistance;
            task.time = 400;//time 必须 < distance/v
            // Each task needs an average speed of distance / time; here that is 12000 / 400 = 30
            // units per second. For the same time limit, award rises with distance: the 400 s
            // tasks give 150, 200 and 250 for 12000, 13000 and 14000, and the 300 s tasks give
            // 100, 150 and 200 for 9000, 10000 and 11000.
            task.distance = 12000;
            task.award = 150;
            break;
            case 1:
            task.taskType = TaskType.TimeAndDistance;
            task.time = 400;
            task.distance = 13000;
            task.award = 200;
            break;
            case 2:
            task.taskType = TaskType.TimeAndDistance;
                    task.time = 400;
            task.distance = 14000;
            task.award = 250;
            break;
            case 3:
            task.taskType = TaskType.TimeAndDistance;
            task.time = 300;
            task.distance = 9000;
            task.award = 100;
            break;
            case 4:
            task.taskType = TaskType.TimeAndDistance;
            task.time = 300;
            task.distance = 10000;
            task.award = 150;
            break;
            case 5:
            task.taskType = TaskType.TimeAndDistance;
            task.time = 300;
            task.distance = 11000;
            task.award = 200;
            break;
        }
        return task;
    }
}
