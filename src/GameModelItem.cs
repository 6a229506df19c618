/*
 * A clickable game-mode entry. A click saves its mode through GameData and tells
 * GameModelUIManager to highlight it and show its picture and title.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏模式点击
/// </summary>
public class GameModelItem : MonoBehaviour 
{

    public Image itemImage;
    public Text titleText;
    /// <summary>
    /// Mode written to GameData and matched against the active mode when the menu opens.
    /// </summary>
    public GameModeType gameModeType;

    private GameModelUIManager gameModelUIManager;
    private Button thisButton;
	void Start () 
    {
        gameModelUIManager = GameModelUIManager.instance;
        thisButton = GetComponent<Button>();

        if(thisButton)
        {
                    thisButton.onClick.AddListener(()=>{
            OnClick();
        });
        }
    }

    /// <summary>
    /// 设置显示
    /// </summary>
    public void SetValues(Sprite sprite,string str)
    {
        itemImage.sprite = sprite;
        titleText.text = str;
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    public void OnClick()
    {
        ButtonAudioManager.instance.PlayButtonSoundEffect();
        // Saving happens before the selection update, and it runs even when the UI manager ignores
        // the item.
        GameData.Instance().SaveGameModeType(gameModeType);    
        gameModelUIManager.OnSelectModelItem(this);
    }
}
