/*
 * Drives a five-bar maintenance gauge. A fraction goes in, and out come a count of visible bars
 * and one colour shared by all of them, followed by a quick scale pulse of this object. The static
 * instance is set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CarMaintainUIController : MonoBehaviour
{
    public static CarMaintainUIController instance = null;

    public Image mainTainIcon;//图标
    public Image[] mainTainItems;
    public Color ca, cb, cc;
    private int currentCount = 5;

    void Awake()
    {
        instance = this;
    }


    /// <summary>
    /// Example: f = 0.5 gives ceil(5 × 0.5) = 3 lit bars, coloured cb. Four or five bars use ca,
    /// one bar uses cc, and f ≤ 0 hides them all. mainTainItems needs at least five entries.
    /// </summary>
    public void SetmainTainPercent(float f)
    {
        float p = Mathf.Clamp01(f);
        int items = Mathf.CeilToInt(currentCount * p);
        for (int i = 0; i < currentCount; i++)
        {
            if (i < items)
            {
                mainTainItems[i].gameObject.SetActive(true);
                if (items > 3)
                {
                    SetImageColor(mainTainItems[i], ca);

                }
                else if (items > 1 && p <= 3)
                {
                    SetImageColor(mainTainItems[i], cb);
                }
                else
                {
                    SetImageColor(mainTainItems[i], cc);
                }
            }
            else
            {
                mainTainItems[i].gameObject.SetActive(false);
            }
        }
        ShowAnimation();
    }

    public void SetImageColor(Image img, Color color)
    {
        img.color = color;
    }

    private void ShowAnimation()
    {
        Sequence seq = DOTween.Sequence();
        // Grows to 1.8 times in 0.1 s, then settles back to 1 in 0.2 s.
        seq.Append(transform.DOScale(1.8f, 0.1f));
        seq.Append(transform.DOScale(1f, 0.2f));

    }

    public void ResetValue()
    {
        SetmainTainPercent(1f);
    }
}
