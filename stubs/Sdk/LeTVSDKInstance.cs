// Stand-in for the LeTV (乐视) channel SDK's adapter: behaves as the common adapter, with no account and no network.
public class LeTVSDKInstance : SDKInstance
{
}
