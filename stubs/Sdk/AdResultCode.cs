// Stand-in for the iOS SDK's result code of a video play.
public enum AdResultCode
{
    播放成功,
    播放失败,
    播放上限,
    CD时间,
}
