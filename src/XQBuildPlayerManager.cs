/*
 * Switches the scene to its game layout on wake: everything is hidden, then the logo, the coin
 * display and the game task and start panels are shown, leaving the app panels off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class XQBuildPlayerManager : MonoBehaviour
{
    public GameObject logoObject;
    public GameObject coinObject;
    public GameObject TaskPanel_Game;
    public GameObject TaskPanel_APP;
    public GameObject GameStart_Game;
    public GameObject GameStart_APP;


    void Awake()     // 注意是Awake
    {
        Hide();

        logoObject.SetActive(true);
        coinObject.SetActive(true);
        TaskPanel_Game.SetActive(true);

        GameStart_Game.SetActive(true);
    }

    /// <summary>
    /// Turns off all six panels, app and game alike.
    /// </summary>
    public void Hide()
    {

        logoObject.SetActive(false);
        coinObject.SetActive(false);
        TaskPanel_Game.SetActive(false);
        TaskPanel_APP.SetActive(false);

        GameStart_Game.SetActive(false);
        GameStart_APP.SetActive(false);
    }

}
