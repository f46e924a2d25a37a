using UnityEngine;

/// <summary>
/// 玩家数据的保存和读取（本地存档，PlayerPrefs），跨次运行保留
/// </summary>
public static class PlayerUtils
{
    public static void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void Save(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static void Save(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static int GetInt(string key, int defaultVal = 0)
    {
        return PlayerPrefs.GetInt(key, defaultVal);
    }

    public static float GetFloat(string key, float defaultVal = 0)
    {
        return PlayerPrefs.GetFloat(key, defaultVal);
    }

    public static string GetString(string key, string defaultVal = "")
    {
        return PlayerPrefs.GetString(key, defaultVal);
    }
}
