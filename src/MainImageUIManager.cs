/*
 * Adds a notice image to the base button slide-in. From() makes local y -1000 the start of its
 * OutBack move and its placed position the end. ToCarportScene turns the screen to landscape and
 * loads the Carport scene through Globe.
 */
using UnityEngine;
using DG.Tweening;

public class MainImageUIManager : MainUIManager
{
    public Transform image_Notice;
    public override void OnEnable()
    {
        base.OnEnable();
        image_Notice.DOLocalMoveY(-1000, 1f).From().SetEase(Ease.OutBack);
    }

    public void ToCarportScene()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        ButtonAudioManager.instance.PlayButtonSoundEffect();
		Globe.LevelSceneName = "Carport";
		Globe.ToGameScene ();
    }
}
