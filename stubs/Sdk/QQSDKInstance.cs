// Stand-in for the QQ (应用宝) channel SDK's adapter: behaves as the common adapter, with no account and no network.
public class QQSDKInstance : SDKInstance
{
}
