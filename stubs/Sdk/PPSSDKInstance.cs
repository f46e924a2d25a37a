// Stand-in for the PPS (PPS) channel SDK's adapter: behaves as the common adapter, with no account and no network.
public class PPSSDKInstance : SDKInstance
{
}
