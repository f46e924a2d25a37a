/*
 * Payment confirmation dialog reached through a static instance: Show opens the panel, then hands
 * the message and listener to the instance Awake last stored. Confirm hides the panel and calls
 * OnConfirm; close hides it and calls OnCancel.
 */
using UnityEngine;
using UnityEngine.UI;



public class PayConfirmDialogV2 : MonoBehaviour
{
	private const string Name = "PayConfirmDialogV2";

    OnConfirmPaymentListener callback;

    static PayConfirmDialogV2 instance;

    public Text labMessage;

    public static void Show(string msg, OnConfirmPaymentListener callback)
    {
		int depth = BRAREDORInterface.instance.GetTopDepth () + 1500;
		// Depth is the top depth plus 1500, capped at 6000; a top depth of 5000 gives 6000.
		depth = Mathf.Min (depth,6000);
		UIManager.instance.ShowPanel (Name,depth);
        instance.ShowPage(msg, callback);
    }

    void Awake()
    {
        
        instance = this;
    }

    void ShowPage(string msg, OnConfirmPaymentListener callback)
    {
        this.callback = callback;
        labMessage.text = msg;
    }


    public void OnConfirm()
    {
        // Closing with true skips OnCancel, so only OnConfirm reaches the listener.
        ClosePage(true);

        if (callback != null)
        {
            callback.OnConfirm();
        }
    }

	public void OnClose()
	{
		ClosePage (false);
	}

    void ClosePage(bool result)
    {
        UIManager.instance.HidePanel(Name);

        if (result == false && callback != null)
        {
            callback.OnCancel();
        }
    }



}
