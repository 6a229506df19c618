/*
 * Forwards requests for the purchase-confirmation, gold-shortage and gold-notice pop-ups to the
 * window instances assigned in the inspector, passing amounts and callbacks unchanged.
 */
using UnityEngine;

public class ToolTipBoxUIManager : MonoBehaviour {

    public ConfirmPurchaseUIManager confirmPurchaseUIManager;
    public GoldBeShortUIManager goldBeShortUIManager;
    public GoldNoticePanelManager goldNoticePanelManager;

    public void ShowConfirmPurchaseUI(int goldNumber, ConfirmPurchaseUIManager.OnClickButtonOK ok, ConfirmPurchaseUIManager.OnClickButtonCancel cancel) {
        confirmPurchaseUIManager.Show(goldNumber, ok, cancel);
    }

    public void ShowGoldBeShortUI(int insufficientGold) {
        goldBeShortUIManager.Show(insufficientGold);
    }

    public void ShowGoldNoticeUI() {
        goldNoticePanelManager.Show();
    }
}
