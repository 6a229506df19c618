/*
 * Road-sign overlay that copies text from a GuideManager's text meshes into a fixed set of hint
 * labels and picks a sprite by road type. It hides by scaling to zero instead of deactivating.
 * Show reactivates the object and restores full scale.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class GuideboardUIManager : MonoBehaviour
{
    public Sprite[] guideboard;


    public Text[] hint;
    public Image guideboardImage;
    // Use this for initialization
    void Start()
    {
        Hide();
    }


    public void Hide()
    {
        this.transform.localScale = new Vector3(0f,0f,0f);
    }

    /// <summary>
    /// SimpleRenxing uses hints 1 and 2 with sprite 0. MainQiao puts mesh 1 in hint 0, mesh 0 in
    /// hint 3 and mesh 2 in hint 4, with sprite 2. Every other type uses hints 0 and 1 with sprite
    /// 1. So hint needs at least five entries and guideboard at least three.
    /// </summary>
    public void ShowGuideboard(GuideManager guideManager)
    {
        // All hints are switched off first, so labels from the previous road type do not stay
        // visible.
        foreach (var text in hint)
        {
            text.gameObject.SetActive(false);
        }
        switch (guideManager.roadType)
        {
            case RoadType.SimpleRenxing:
                hint[1].text = guideManager.guideTextMesh[0].text;
                hint[2].text = guideManager.guideTextMesh[1].text;
                SetActivityFunc(hint[1].gameObject, true);
                SetActivityFunc(hint[2].gameObject, true);
                Show(guideboard[0]);
                break;
            case RoadType.MainQiao:
                hint[0].text = guideManager.guideTextMesh[1].text;
                hint[3].text = guideManager.guideTextMesh[0].text;
                hint[4].text = guideManager.guideTextMesh[2].text;
                SetActivityFunc(hint[0].gameObject, true);
                SetActivityFunc(hint[3].gameObject, true);
                SetActivityFunc(hint[4].gameObject, true);
                Show(guideboard[2]);
                break;
            default:
                hint[0].text = guideManager.guideTextMesh[0].text;
                hint[1].text = guideManager.guideTextMesh[1].text;
                SetActivityFunc(hint[0].gameObject, true);
                SetActivityFunc(hint[1].gameObject, true);
                Show(guideboard[1]);
                break;
        }
        
    }

    private void Show(Sprite sprite)
    {
        this.gameObject.SetActive(true);
        this.transform.localScale = new Vector3(1f,1f,1f);
        guideboardImage.sprite = sprite;
    }

    /// <summary>
    /// Coroutine overload: it waits the delay and then runs the given action, and it does nothing
    /// unless started with StartCoroutine.
    /// </summary>
    public IEnumerator Hide(Action action, float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        action();
    }

    private void SetActivityFunc(GameObject target, bool state) {
        target.SetActive(state);
    }

}
