// Stand-in for the Qihoo (360) channel SDK's adapter: behaves as the common adapter, with no account and no network.
public class QihooSDKInstance : SDKInstance
{
}
