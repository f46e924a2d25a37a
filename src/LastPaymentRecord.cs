/// <summary>
/// 上一次的支付结果
/// </summary>
class LastPaymentRecord
{
    /// <summary>
    /// 请求Code
    /// </summary>
    public int requestCode;

    /// <summary>
    /// 计费点Id
    /// </summary>
    public int chargeId;

    /// <summary>
    /// 支付是否成功
    /// </summary>
    public bool flag;
}

/// <summary>
/// 支付结果代码
/// </summary>
public class PaymentResultCode
{
    /// <summary>
    /// 支付成功
    /// </summary>
    public const int PAYMENT_SUCCESS = 1;

    /// <summary>
    /// 支付失败
    /// </summary>
    public const int PAYMENT_FAILED = 2;

    /// <summary>
    /// 没有支付结果
    /// </summary>
    public const int PAYMENT_NORESULT = -1;

    /// <summary>
    /// 支付取消，这个需要支付sdk的配合，哎。
    /// </summary>
    public const int PAYMENT_CANCEL = -9;

}
