/// <summary>
/// Shows the confirm dialog of a payment.
/// </summary>
public interface OnPaymentCallBack
{
    void ShowConfirm(int requestCode, int chargeId, OnConfirmPaymentListener listener, string msg = null);
}
