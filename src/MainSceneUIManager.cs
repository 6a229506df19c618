/*
 * Pop-up with two views, a main image and a knowledge image, and only one is visible at a time.
 * The knowledge click remembers the state it was called from. Return goes back to that state or
 * one enum step down.
 */
using UnityEngine;

public class MainSceneUIManager : PopUpWindow
{

    public enum MainSceneUIState
    {
        MainImage,
        Knowledge
    }

    public GameObject MainImage;
    public GameObject knowledgeImage;

    public MainSceneUIState currentUIState;
    private MainSceneUIState lastUIState;
    // Use this for initialization
    void Start()
    {
        SetMainSceneUIState(currentUIState);
    }

    /// <summary>
    /// Every state change plays the button sound, including the first one in Start.
    /// </summary>
    void SetMainSceneUIState(MainSceneUIState state)
    {
        ButtonAudioManager.instance.PlayButtonSoundEffect();
        HideAllGameObject();

        switch (state)
        {
            case MainSceneUIState.MainImage:
                MainImage.SetActive(true);
                break;
            case MainSceneUIState.Knowledge:
                knowledgeImage.SetActive(true);
                break;
            default:
                break;
        }
    }

    public void ShowKnowledgeOnClick()
    {
        lastUIState = currentUIState;
        SetMainSceneUIState(MainSceneUIState.Knowledge);
    }

    public void HideAllGameObject()
    {
        MainImage.SetActive(false);
        knowledgeImage.SetActive(false);
    }

    public void OnReturnButtonClick()
    {
        ButtonAudioManager.instance.PlayButtonSoundEffect();

        // ShowKnowledgeOnClick leaves currentUIState unchanged, so both values are equal here.
        // Return then shows the value one step below, which is MainImage when the state is
        // Knowledge; at index 0 it stays at MainImage.
        if(currentUIState != lastUIState)
        {
            currentUIState = lastUIState;
        }
        else if (((int)currentUIState - 1) >= 0)
        {
            currentUIState = (MainSceneUIState)((int)currentUIState - 1);
        }

        SetMainSceneUIState(currentUIState);
    }
}
