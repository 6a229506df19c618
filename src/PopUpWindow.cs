using UnityEngine;
using DG.Tweening;

/// <summary>
/// Base popup: grows from 0.6 to full scale over 0.2 s when shown, and is deactivated after
/// shrinking when hidden.
/// </summary>
public class PopUpWindow:MonoBehaviour {
    public PopUpWindow(){
    }

    public virtual void Show(){
        // A shrink still running from Hide is dropped, so it cannot hide the window again.
        this.transform.DOKill();
        this.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        this.gameObject.SetActive(true);
        this.transform.DOScale(1,0.2f);
        ButtonAudioManager.instance.PlayButtonSoundEffect();
    }

    public virtual void Hide(){
        // Deactivation waits for the tween, so the window stays active and clickable for 0.2 s.
        this.transform.DOScale(0.6f, 0.2f).OnComplete(HideSelf);
        ButtonAudioManager.instance.PlayButtonSoundEffect();
    }

    protected void HideSelf() {
        this.gameObject.SetActive(false);
    }
}
