/*
 * Decides whether a currency cost request goes ahead and reports the answer through onResult: true
 * lets it proceed and false stops it. The checks run in a fixed order: no-charge mode shows its
 * own dialog and refuses; request code 100 accepts; the IsCU branch opens the diamond shop and
 * refuses; a disabled confirm setting accepts silently; otherwise a confirmation dialog built from
 * the message decides.
 */
using UnityEngine;

public class CostCurrencyListener : OnCostCurrencyListener
{
    public void OnCost(int reqCode, ItemID itemId, int requestCount, string message, CallBack_Void_B onResult)
    {
        if (DataController.instance != null && DataController.instance.Is_NoCharge)
        {
            DialogUI_NoCharge.Show(itemId);
            onResult(false);
            return;
        }

        // An empty or null message returns without calling onResult at all.
        if (string.IsNullOrEmpty(message))
            return;

        // If onResult is null here, the code falls through to the later checks instead of
        // returning.
        if (reqCode == 100)
        {
            if(onResult != null)
            {
                onResult(true);
                return;
            }
        }

        if (AldeniaManager.instance.aldeniaSDK.IsCU())
        {
            UIManager.instance.ShowPanel(UIPanelNames.DiamondShopUI, 0);
            onResult(false);
            return;
        }

        if (!DataController.instance.isShowCostCurrencyConfirm())
        {
            onResult(true);
            return;
        }

        string fW = message;
        int index = message.IndexOf("费");
        int yIndex = message.IndexOf("元");
        string btn = "购买";

		if (index != -1) {
			string left = message.Substring( 0, index + 1);
			string right = message.Substring(index + 1, message.Length - index - 1);

			fW = left + "\n" + right;

			if ( yIndex != -1 && yIndex > index) {
				// Takes the text from just after 费 through 元 inclusive. For "资费6元", index is 1 and
				// yIndex is 3, so Substring(2, 2) gives "6元" and the button reads "6元购买".
				string price = message.Substring(index + 1, yIndex - index);
				btn = price + btn;
			}			
		}

        GameHelper.ShowDialogPanel(UIManager.instance, fW, delegate(bool isConfirm)
        {
            if (isConfirm)
            {
                onResult(true);
            }
            else
            {
                onResult(false);
            }
        }, true, -2, btn, (int)itemId);
    }
}
