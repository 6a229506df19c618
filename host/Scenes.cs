// The scene builders that the engine would load from scene files: one per scene name.
using UnityEngine.SceneManagement;

public static partial class Scenes
{
    public static void Register()
    {
        SceneManager.Register("AppStart", AppStart);
        SceneManager.Register("LoadingScene", LoadingScene);
        SceneManager.Register("Carport", Carport);
        SceneManager.Register("MainScene", MainScene);
        SceneManager.Register("AppCover", AppCover);
        SceneManager.Register("StartMenu", StartMenu);
        SceneManager.Register("GameTest", GameTest);
        foreach (string level in new[] { "Level_04", "Level_05", "Level_06", "Level_07" })
        {
            SceneManager.Register(level, Level);
        }
        // Build settings: the garage first, then the first level.
        SceneManager.RegisterIndex(0, "Carport");
        SceneManager.RegisterIndex(1, "Level_04");
    }
}
