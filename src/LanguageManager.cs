/*
 * Loads a colon-separated key/value text resource into a static dictionary and serves lookups from
 * it. Every public method calls CheckInit, so the first call to any of them runs Init. Init builds
 * a new dictionary and fills it through LoadLocalConfig and AddString. Calling Init again reloads
 * from scratch.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LanguageManager 
{

	static bool isInit = false;

	static Dictionary<string, string> lanDic = null;

	static string configPath = "Language/LanguageConfig";

	public static void Init()
	{
		// Set before loading because LoadLocalConfig calls AddString, whose CheckInit would
		// otherwise run Init again.
		isInit = true;
		if (lanDic != null) 
		{
			lanDic.Clear();
			lanDic = null;
		}
		lanDic = new Dictionary<string, string>();
		LoadLocalConfig();
	}

	static void LoadLocalConfig()
	{
		TextAsset textAsset = Resources.Load<TextAsset>(configPath);
		string txtData = textAsset.text;

		// Entries are split on the literal's first character, a slash, so "a:A/b:B" gives two
		// entries.
		string[] array = txtData.Split("/e/\n"[0]);
		string[] lanArray = null;
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = array[i].Trim();
			if (array[i].Length == 0)
				continue;
			if (array[i].IndexOf(":") == -1)
			{
				continue;
			}
			else
			{
				// Only the text between the first and second colon is kept, so "a:b:c" stores b.
				lanArray = array[i].Split(":"[0]);
                if (lanArray.Length < 1)
					continue;
				if (lanArray[0].Length == 0)
					continue;
                if (lanArray.Length == 1)
                {
                    AddString(lanArray[0], lanArray[0]);
                }
                else
                {
                    AddString(lanArray[0], lanArray[1]);
                }
			}
		}
	}

	/// <summary>
	/// 是否包含该内容
	/// </summary>
	public static bool HasString(string _key)
	{
		CheckInit();
		if(!lanDic.ContainsKey(_key))
		{
			Debug.LogError("语言包中不包含字段:"+_key);
			return false;
		}
		return true;
	}

    public static void AddString(string _key, string _value)
    {
		CheckInit();
		// The first value for a key is kept, and later duplicates are dropped.
		if(lanDic.ContainsKey(_key))
		{
			Debug.LogError("字段重复:"+_key);
			return;
		}
		else
		{
			lanDic.Add(_key, _value);
		}
    }

	public static void RemoveString(string _key)
	{
		CheckInit();
		if(!lanDic.ContainsKey(_key))
		{
			Debug.LogError("语言包中不包含字段:"+_key);
		}
		else
		{
			lanDic.Remove(_key);
		}
	}

	public static string GetString(string _key)
	{
		CheckInit();
		// A missing key is logged by HasString and gives an empty string.
		if(HasString(_key))
		{
			return lanDic[_key];
		}
		return string.Empty;
	}

	public static Dictionary<string, string> GetAll()
	{
		CheckInit();
		// The live dictionary is returned, so caller edits change the stored strings.
		return lanDic;
	}

	public static int GetCount()
	{
		CheckInit();
		return lanDic.Count;
	}

	static void CheckInit()
	{
		if(!isInit)
		{
			Init();
		}
	}
}
