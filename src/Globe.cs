/*
 * Static scene-switch helpers. Each stores the target scene for LoadingSceneManager and then loads
 * "LoadingScene", which loads the target itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Globe {

    public static string LevelSceneName = "Level_07";

    public static void ToGameScene()
    {
        LoadingSceneManager.currentSceneName = LevelSceneName;
        SceneManager.LoadSceneAsync("LoadingScene");
    }

   

    public static void ToCarportScene()
    {
        LoadingSceneManager.currentSceneName = "Carport";
        SceneManager.LoadSceneAsync("LoadingScene");
    }
}
