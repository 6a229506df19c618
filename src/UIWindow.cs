/*
 * Window that toggles its own GameObject. Show plays the button sound, then activates it, and any
 * pointer click on it plays the sound and hides it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIWindow : MonoBehaviour,IPointerClickHandler  {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Show()
    {
        ButtonAudioManager.instance.PlayButtonSoundEffect();
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ButtonAudioManager.instance.PlayButtonSoundEffect();
        Hide();
    }
}
