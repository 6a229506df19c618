/*
 * Pop-up that tells the player how much gold is missing, with buttons to open the store or to
 * close.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldBeShortUIManager : PopUpWindow{

    public Text text_inadequaciesGold;
    public Button bt_GoStore;
    public Button bt_Cancel;

	// Use this for initialization
	void Start () {
        bt_GoStore.onClick.RemoveAllListeners();
        bt_Cancel.onClick.RemoveAllListeners();

        bt_GoStore.onClick.AddListener(() => {
            OnGoStoreButtonClick();
        });

        bt_Cancel.onClick.AddListener(() => {
            OnCancelButtonClick();
        });
    }

    /// <summary>
    /// The absolute value is shown after a minus sign, so both 300 and -300 display as "-300".
    /// </summary>
    public void Show(int gold) {
        text_inadequaciesGold.text = "-"+ Mathf.Abs(gold);
        base.Show();
    }
	
    public void OnGoStoreButtonClick() {
        // The store opens before this window starts its closing animation.
        MainPlaneUIManager.Instance.gameStoreUIManager.Show();
        Hide();
    }

    public void OnCancelButtonClick() {
        Hide();
    }
}
