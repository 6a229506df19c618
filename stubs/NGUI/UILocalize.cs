// Stand-in for NGUI's UILocalize: puts the text for its key, in the current language, into the Text on its object.
using UnityEngine;
using UnityEngine.UI;

public class UILocalize : MonoBehaviour
{
    public string key;

    bool started;

    void Start()
    {
        started = true;
        OnLocalize();
    }

    void OnEnable()
    {
        if (started)
        {
            OnLocalize();
        }
    }

    public void OnLocalize()
    {
        Text text = GetComponent<Text>();
        if (text != null && !string.IsNullOrEmpty(key))
        {
            text.text = Localization.Get(key);
        }
    }
}
