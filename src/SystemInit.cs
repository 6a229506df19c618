/*
 * Scene navigation handlers. Each map choice stores a level name in Globe.LevelSceneName and calls
 * Globe.ToGameScene. ToMainScene loads MainScene directly in portrait, while the carport route
 * switches to landscape first. The constructor and Awake do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SystemInit : MonoBehaviour
{
    public SystemInit()
    {
    }

    void Awake()
    {
    }

    //随机进入某一个场景
    void RandowInitMainScene()
    {
        // The integer overload excludes the upper bound, so index runs from 0 to 3 and each of the
        // four levels is equally likely.
        int index = Random.Range(0, 4);
        Debug.Log("index = "+index);
        switch(index)
        {
            case 0:
				Globe.LevelSceneName = "Level_04";
                break;
            case 1:
                Globe.LevelSceneName = "Level_05";
                break;
            case 2:
                Globe.LevelSceneName = "Level_06";
                break;
            case 3:
                Globe.LevelSceneName = "Level_07";
                break;
            default:
				Globe.LevelSceneName = "Level_07";
                break;
        }

		Globe.ToGameScene ();
    }

    //选择地图
    public void InitMainScene1()
    {
		Globe.LevelSceneName = "Level_04";

		Globe.ToGameScene ();
    }

    //选择地图
    public void InitMainScene2()
    {
		Globe.LevelSceneName = "Level_05";

		Globe.ToGameScene ();
    }

    public void InitMainScene3()
    {
		Globe.LevelSceneName = "Level_06";

		Globe.ToGameScene ();
    }

    public void InitMainScene4()
    {
		Globe.LevelSceneName = "Level_07";

		Globe.ToGameScene ();
    }

    public void ToMainScene()
    {
        // Orientation is set before the load, so the new scene starts in portrait.
        Screen.orientation = ScreenOrientation.Portrait;
		SceneManager.LoadScene("MainScene");
    }

    public void ToCarportScene()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
		Globe.LevelSceneName = "Carport";
		Globe.ToGameScene ();
    }
}
