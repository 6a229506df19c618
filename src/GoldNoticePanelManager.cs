/*
 * Closes the gold notice popup after setting the game UI tween status to Play.
 */
using UnityEngine;

public class GoldNoticePanelManager : PopUpWindow {

    public void GoldNoticePanelHide()
    {
        GameUIManager.instance.SetTweenStatu(Tweenstatu.Play);
        Hide();
    }
}
