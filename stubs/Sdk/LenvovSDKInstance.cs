// Stand-in for the Lenvov (联想) channel SDK's adapter: behaves as the common adapter, with no account and no network.
public class LenvovSDKInstance : SDKInstance
{
}
