/*
 * Extension readers for string-keyed object dictionaries. Each returns the default when the key is
 * missing or the conversion throws, and logs the key that failed. The int and float overloads
 * parse the value's ToString text, so both a stored "12" and a boxed long 12 read as 12. The
 * generic overload casts directly instead.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SDKUtils
{
    public static int GetVal(this Dictionary<string, object> data, string key, int defaultVal)
    {
        int returnVal = defaultVal;
        try
        {
            // A null value makes ToString throw. The catch then logs and returns the default.
            if (data.ContainsKey(key))
            {
                returnVal = int.Parse(data[key].ToString());
            }
            return returnVal;
        }
        catch
        {
            Log.d("从字典中获取" + key + "键值(int)失败");
        }
        return defaultVal;
    }
    public static float GetVal(this Dictionary<string, object> data, string key, float defaultVal)
    {
        float returnVal = defaultVal;
        try
        {
            if (data.ContainsKey(key))
            {
                returnVal = float.Parse(data[key].ToString());
            }
            return returnVal;
        }
        catch
        {
            Log.d("从字典中获取" + key + "键值(float)失败");
        }
        return defaultVal;
    }
    public static string GetVal(this Dictionary<string, object> data, string key, string defaultVal)
    {
        string returnVal = defaultVal;
        try
        {
            if (data.ContainsKey(key))
            {
                returnVal = data[key].ToString();
            }
            return returnVal;
        }
        catch
        {
            Log.d("从字典中获取" + key + "键值(string)失败");
        }
        return defaultVal;
    }
    public static T GetVal<T>(this Dictionary<string, object> data, string key, T defaultVal)
    {
        T returnVal = defaultVal;
        try
        {
            if (data.ContainsKey(key))
            {
                // An unboxing cast needs the exact stored type, so a boxed long read as int falls
                // to the catch and returns the default.
                returnVal = (T)data[key];
            }
            return returnVal;
        }
        catch
        {
            Log.d("从字典中获取" + key + "键值(object)失败");
        }
        return defaultVal;
    }
    /// <summary>
    /// Writes one "key =&gt; value" line per entry to the Unity console.
    /// </summary>
    public static void Print(this Dictionary<string, object> data)
    {
        foreach (string s in data.Keys)
        {
            Debug.Log(s + " => " + data[s].ToString());
        }
    }
}
