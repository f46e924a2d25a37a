// Stand-in for the push/ads SDK's result code of an ad or video play.
public enum AdPlayResultCode
{
    Success,
    CdTime,
    TotalPlayCount,
    PlayFailure,
}
