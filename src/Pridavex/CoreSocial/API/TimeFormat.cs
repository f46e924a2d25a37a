/// <summary>
/// Names time encodings: default, JavaScript, Unix epoch seconds or milliseconds, or ticks.
/// </summary>
internal enum TimeFormat
{
    Default = 0,
    JavaScript = 1,
    UnixEpochSeconds = 2,
    UnixEpochMilliseconds = 3,
    Ticks = 4,
}
