// Stand-in for the Baidu (百度) channel SDK's adapter: behaves as the common adapter, with no account and no network.
public class BaiduSDKInstance : SDKInstance
{
}
