/*
 * At Start, finds the ChoiseCarSceneUIManager on its parent and its own Image, logging the
 * manager; the click handler only writes a log line.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChoiseColorButtonClick : MonoBehaviour
{
    ChoiseCarSceneUIManager choiseCarManager;

    Image image;
    // Use this for initialization
    void Start()
    {
        choiseCarManager = transform.parent.GetComponent<ChoiseCarSceneUIManager>();

        Debug.Log("choiseCarManager = " + choiseCarManager);
        image = GetComponent<Image>();
    }

    /// <summary>
    /// 点击选中颜色
    /// </summary>
    public void OnClick()
    {
        Debug.Log("OnClick~~~~!");
    }
}
