/*
 * Pop-up that shows a gold amount and runs caller-supplied callbacks for OK or Cancel. Show drops
 * any listeners and callbacks left from an earlier opening, stores the new ones and animates the
 * window in. Either button invokes its callback, if one was given, then clears the listeners and
 * animates out.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmPurchaseUIManager : PopUpWindow {
    public delegate void OnClickButtonOK();
    public delegate void OnClickButtonCancel();

    public Text show_GoldText;

    public Button bt_OK;
    public Button bt_Cancel;

    private int UseGoldNumber;

    event OnClickButtonOK OnOKClick;
    event OnClickButtonCancel OnCancelClick;

    void Start () {
	}

    /// <summary>
    /// Both callbacks may be null; the matching button then only closes the window.
    /// </summary>
    public void Show(int goldNumber, OnClickButtonOK ok = null, OnClickButtonCancel onCancelClick = null){
        bt_OK.onClick.RemoveAllListeners();
        bt_Cancel.onClick.RemoveAllListeners();

        Debug.Log("Confirmpurchase show (int , OnClickButtonOK, OnClickButtonCancel)");
        UseGoldNumber = goldNumber;

        show_GoldText.text = string.Empty +UseGoldNumber;

        // These are plain assignments, not +=, so each Show keeps only the latest callbacks.
        OnOKClick = ok;
        OnCancelClick = onCancelClick;

        bt_OK.onClick.AddListener(() => {
            OnOKButtonClick();
        });

        bt_Cancel.onClick.AddListener(() =>
        {
            OnCancelButtonClick();
        });
        base.Show();

    }

    /// <summary>
    /// Listeners are removed before the shrink animation starts, so a second click while the window
    /// is closing does nothing.
    /// </summary>
    private void Hide() {
        bt_OK.onClick.RemoveAllListeners();
        bt_Cancel.onClick.RemoveAllListeners();
        base.Hide();
    }

    private void OnOKButtonClick() {
        Debug.Log("On OK ~~ ");
        if(OnOKClick != null)
        {
            OnOKClick();
        }
        Hide();
    }

    private void OnCancelButtonClick() {
        Debug.Log("On cancel ~~");
        if (OnCancelClick != null)
        {
            OnCancelClick();
        }
        Hide();
    }
}
