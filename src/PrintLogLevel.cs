using System;

/// <summary>
/// Log 打印的日志类型，可组合
/// </summary>
[Flags]
public enum PrintLogLevel
{
    None = 0,
    Debug = 1,
    Warning = 2,
    Error = 4,
    All = Debug | Warning | Error,
}
