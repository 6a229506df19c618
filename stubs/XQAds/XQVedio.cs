// Stand-in for the XQ video ad service: no ad is ever shown; a revive video answers "not watched" on the next frame, so the revive countdown starts again and no revive is granted.
using System.Collections;
using UnityEngine;

namespace XQPlugins
{
    public class XQVedio : MonoBehaviour
    {
        static XQVedio _instance;

        public static XQVedio instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject("XQVedio").AddComponent<XQVedio>();
                    DontDestroyOnLoad(_instance.gameObject);
                }
                return _instance;
            }
        }

        public void initAD()
        {
            Debug.Log("XQVedio.initAD: no ad service");
        }

        public void playADOfRelive()
        {
            Debug.Log("XQVedio.playADOfRelive: no ad, not watched");
            StartCoroutine(AnswerNotWatched());
        }

        // The answer comes a frame later, as a real ad's would, after the caller has stopped its countdown.
        IEnumerator AnswerNotWatched()
        {
            yield return null;
            ReviveUIManager revive = FindObjectOfType<ReviveUIManager>();
            if (revive)
            {
                revive.OnResumeByVedio();
            }
        }
    }
}
