/*
 * On every enable, the child buttons cached in Awake slide in from local x -1200 one after
 * another. Each starts 0.02 s after the previous one, and each move lasts 1 s with an OutBack
 * overshoot.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class MainUIManager : MonoBehaviour
{
    Button[] buttons;
    void Awake()
    {
        buttons = this.GetComponentsInChildren<Button>();
    }

    public virtual void OnEnable()
    {
        StartCoroutine(Show());
        
    }

    IEnumerator Show()
    {
        foreach (Button item in buttons)
        {
            item.transform.DOLocalMoveX(-1200,1f).From().SetEase(Ease.OutBack);
            yield return new WaitForSeconds(0.02f);
        }
    }
}
