/// <summary>
/// Told whether the player confirmed a payment in a confirm dialog.
/// </summary>
public interface OnConfirmPaymentListener
{
    void OnConfirm();
    void OnCancel();
}
