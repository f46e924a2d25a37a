using UnityEngine;

/// <summary>
/// 日志工具：d 调试，w 警告，e 错误。只打印 SetPrintLogTypes 设置的类型（默认全部），输出到 UnityEngine.Debug
/// </summary>
public static class Log
{
    static PrintLogLevel printTypes = PrintLogLevel.All;

    /// <summary>
    /// 设置要打印的日志类型
    /// </summary>
    public static void SetPrintLogTypes(PrintLogLevel types)
    {
        printTypes = types;
    }

    public static bool IsPrint(PrintLogLevel type)
    {
        return (printTypes & type) == type;
    }

    public static void d(object msg)
    {
        if (IsPrint(PrintLogLevel.Debug)) Debug.Log(msg);
    }

    public static void w(object msg)
    {
        if (IsPrint(PrintLogLevel.Warning)) Debug.LogWarning(msg);
    }

    public static void e(object msg)
    {
        if (IsPrint(PrintLogLevel.Error)) Debug.LogError(msg);
    }
}
