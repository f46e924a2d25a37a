// Stand-in for the ads SDK's rewarded-video position ids.
public enum Video_id
{
    动态模型切换,
    加载资源动态模型切换,
    领取钻石,
}
