using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 服务器下发的动态参数（键值都是字符串）。没有联网时为空，取值用调用者给的默认值
/// </summary>
public static class ServerData
{
    private static Dictionary<string, string> dynamicparams = new Dictionary<string, string>();

    public static Dictionary<string, string> Dynamicparams
    {
        get { return dynamicparams; }
    }

    /// <summary>
    /// 没有这个参数或不是整数时返回默认值
    /// </summary>
    public static int GetIntParam(string key, int defaultVal)
    {
        string value;
        int ret;
        if (dynamicparams.TryGetValue(key, out value) && int.TryParse(value, out ret))
        {
            return ret;
        }
        return defaultVal;
    }

    public static string GetStringParam(string key, string defaultVal)
    {
        string value;
        if (dynamicparams.TryGetValue(key, out value))
        {
            return value;
        }
        return defaultVal;
    }
}
