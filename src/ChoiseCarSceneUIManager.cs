/*
 * UI button handlers for the car selection scene. The previous, next and colour buttons forward to
 * ChoiseCarManager, ignoring its first-car and last-car flags, and OK starts loading build index 1
 * asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChoiseCarSceneUIManager : MonoBehaviour
{
    public ChoiseCarManager choiseCarManager;

    /// <summary>
    /// 显示上一辆小车
    /// </summary>
    public void ShowLast()
    {
        choiseCarManager.ShowLast();
    }


    /// <summary>
    /// 显示下一辆小车
    /// </summary>
    public void ShowNext()
    {
        choiseCarManager.ShowNext();
    }

    /// <summary>
    /// 进入游戏场景
    /// </summary>
    public void OK()
    {
        SceneManager.LoadSceneAsync(1);
    }

    /// <summary>
    /// 设置小车颜色
    /// </summary>
    /// <param name="colorIndex"></param>
    public void SetColor(int colorIndex)
    {
        Debug.Log("color = " + colorIndex);
        choiseCarManager.SetColor(colorIndex);
    }

}
