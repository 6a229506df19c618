// Stand-in for the infinite runner kit: start time and length of a timed coroutine.
using UnityEngine;

namespace InfiniteRunner
{
    public class CoroutineData
    {
        public float startTime;
        public float duration;

        // Called when the coroutine is stopped early: duration becomes the time still left.
        public void CalcuateNewDuration()
        {
            duration -= Time.time - startTime;
        }
    }
}
