/*
 * Manages the game-mode menu. When enabled, it finds the item whose mode matches the active mode
 * and selects it. Selecting an item moves the highlight box onto it, copies its picture and title
 * into the display item and sets the active mode.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 游戏模式UI管理类
/// </summary>
public class GameModelUIManager : MonoBehaviour 
{

    public static GameModelUIManager instance;
    public GameModelItem showCurrentModelItem;
    public Transform choiseBox;
    public GameModelItem[] gameModeItems;
    void Awake()
    {
        instance = this;
    }
    
	
    void OnEnable()
    {
        InitSelectModeItem();
        // Selection runs immediately and again 0.02 s later, so the box is placed a second time
        // after that delay.
        this.Invoke("InitSelectModeItem",0.02f);
    }

    /// <summary>
    /// 初始化选择模式的Item
    /// </summary>
    void InitSelectModeItem()
    {
        var type = GameData.Instance().gameModeController.CarGameModeType;

        for( int i= 0;i< gameModeItems.Length;i++)
        {
            var item = gameModeItems[i];
            if(item.gameModeType == type)
            {
                OnSelectModelItem(item);
                break;
            }
        }
    }

    public void OnSelectModelItem(GameModelItem gameModelItem)
    {
        // showCurrentModelItem is the display item that receives the copied picture and title, so
        // passing it in does nothing.
        if (gameModelItem == showCurrentModelItem)
            return;

        float duration = 0.2f;
        choiseBox.DOMove(gameModelItem.transform.position, duration);
        showCurrentModelItem.SetValues(gameModelItem.itemImage.sprite,gameModelItem.titleText.text);
        // This sets the active mode in gameModeController, separately from the SaveGameModeType
        // call made by GameModelItem.
        GameData.Instance().gameModeController.CarGameModeType = gameModelItem.gameModeType;
    }
}
