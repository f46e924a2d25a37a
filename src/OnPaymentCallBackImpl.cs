/*
 * Routes a payment confirmation: request code 100 with a listener confirms at once, and any other
 * case opens PayConfirmDialogV2 with the message and listener.
 */
using UnityEngine;

public class OnPaymentCallBackImpl : OnPaymentCallBack
{
    private OnConfirmPaymentListener mListener;
	public static bool  BuyType = false;

    public void ShowConfirm(int requestCode, int chargeId, OnConfirmPaymentListener listener, string msg = null)
    {
        mListener = listener;
        	
		
        if (requestCode == 100)
        {
            if (mListener != null)
            {
                mListener.OnConfirm();

                return;
            }
        }

        PayConfirmDialogV2.Show(msg,listener);
	}
}
