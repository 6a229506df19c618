using UnityEngine;
using UnityEngine.SceneManagement;

public class AppCover2GameTest : MonoBehaviour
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
        Screen.orientation = ScreenOrientation.Landscape;

        // Set before the load so the name is in place when LoadingScene starts.
        LoadingSceneManager.currentSceneName = "GameTest";
        SceneManager.LoadSceneAsync("LoadingScene");
    }
}
