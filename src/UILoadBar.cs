/*
 * Sets an Image's fillAmount from a value clamped to 0..1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoadBar : MonoBehaviour {

    public Image fillImage;

    public void SetFillValue(float v)
    {
        fillImage.fillAmount = Mathf.Clamp01(v);
    }
}
