/*
 * Exposes the last awakened instance statically; ShowMainMenu returns to the main menu and hides
 * game UI.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {

    public static UIManager Instance = null;

    public GameUIManager m_GameUIManager;

    void Awake()
    {
        Instance = this;
    }

    public void ShowMainMenu()
    {
        CarGameManager.instance.BackToMainMenu(true);
        m_GameUIManager.HideAll();
    }
}
