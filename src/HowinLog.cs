using System.Text;
using UnityEngine;

/// <summary>
/// 日志工具：参数依次用空格连起来，输出到 UnityEngine.Debug。
/// DortanorLog 是它的另一个名字（继承它，不另加内容）
/// </summary>
public class HowinLog
{
    /// <summary>
    /// 是否打印 Log（Warning 和 Error 总是打印）
    /// </summary>
    public static bool isLog = true;

    public static void Log(params object[] args)
    {
        if (isLog) Debug.Log(Join(args));
    }

    public static void Warning(params object[] args)
    {
        Debug.LogWarning(Join(args));
    }

    public static void Error(params object[] args)
    {
        Debug.LogError(Join(args));
    }

    public static string Join(object[] args)
    {
        if (args == null) return "null";
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < args.Length; i++)
        {
            if (i > 0) sb.Append(' ');
            sb.Append(args[i] == null ? "null" : args[i].ToString());
        }
        return sb.ToString();
    }
}
