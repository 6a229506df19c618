using UnityEngine;
using UnityEngine.SceneManagement;

public class Game2AppCoverTest : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void onClick()
    {
        //屏幕方向设定
        Screen.orientation = ScreenOrientation.Portrait;

        // Assigned first so the target name is already set when LoadingScene begins loading.
        LoadingSceneManager.currentSceneName = "AppCover";
        SceneManager.LoadSceneAsync("LoadingScene");
    }
}
