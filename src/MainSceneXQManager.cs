/*
 * On wake, caches the main camera's audio source and shows only the game canvas, leaving the app
 * canvas hidden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainSceneXQManager : MonoBehaviour
{


    public GameObject GameObjectCanvas;
    public GameObject APPObjectCanvas;

    AudioSource cameraAudioSource;
    void Awake()
    {
        cameraAudioSource = Camera.main.GetComponent<AudioSource>();
        // Hide must run first so the app canvas ends up off.
        Hide();
        GameObjectCanvas.SetActive(true);
    }

    public void Hide()
    {

        GameObjectCanvas.SetActive(false);
        APPObjectCanvas.SetActive(false);
    }
}
