/*
 * Switches a paging button between its usable and unusable sprite, and enables or disables the
 * Button component to match.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 页面切换按钮设置
/// </summary>
public class ChoiseCarPageButton : MonoBehaviour 
{
    public Sprite unUseableSprite;
    public Sprite useableSprite;

    public void Refresh(bool useable)
    {
        var image = GetComponent<Image>();
        var button = GetComponent<Button>();
        if(useable)
        {
            image.sprite = useableSprite;
            button.enabled = true;
        }
        else
        {
            image.sprite = unUseableSprite;
            // With the Button component disabled, clicks are ignored while the unusable sprite is
            // shown.
            button.enabled = false;
        }
    }
}
