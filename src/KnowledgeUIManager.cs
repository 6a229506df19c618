/*
 * A popup whose first Button in its children closes it. Awake wires that button and hides the
 * window at once, and every enable resets the first child Scrollbar to value 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class KnowledgeUIManager : PopUpWindow
{
    private Button closeButton;
    private Scrollbar scrollbar;

    void Awake()
    {
        closeButton = this.GetComponentInChildren<Button>();
        scrollbar = this.GetComponentInChildren<Scrollbar>();
        closeButton.onClick.AddListener(() => this.Hide());
        this.HideSelf();
    }

    void OnEnable()
    {
        scrollbar.value = 1;   
    }
}
