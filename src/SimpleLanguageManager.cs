using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
#if UNITY_EDITOR
using UnityEditor;
#endif

#region 语言表的读取

public class SimpleLanguageManager : MonoBehaviour
{
	public static SimpleLanguageManager Instance;
	public string fileName = "LanguageDataList";
	public Dictionary<string, string> languageDatas = new Dictionary<string, string>();

	public void Awake()
	{
		Instance = this;
		Debug.Log("SimpleLanguageManager:---: " + Application.persistentDataPath);
		LoadXMLFileData();
	}
	/// <summary>
	/// 加载文本文件数据
	/// </summary>
	private void LoadXMLFileData()
	{
		List<LanguageData> data = new List<LanguageData>();
		FileUtil.loadConfig(fileName, ref data, OnCfgUpdateResult, false);
		if (data != null && data.Count > 0)
		{
			for (int i = 0; i < data.Count; i++)
			{
				LanguageData tempData = data[i];

				languageDatas[tempData.DataKey] = tempData.Content;
            }
        }
        else
        {
            Debug.LogError("加载人物配置文件出错");
        }
	}
	public string GetContentByKey(string pKey)
	{
		if (languageDatas.ContainsKey(pKey))
		{
			return languageDatas[pKey].Replace("\\n", "\n");
		}
		else
		{
			Debug.Log("GetContentByKey----------key--: " + pKey);
			return "";
		}
	}
	public string ConditionalGetContentByKey(string pKey)
	{
		if (pKey.StartsWith("ML") && languageDatas.ContainsKey(pKey))
			return languageDatas[pKey];
		else
			return null;
	}
    private void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == fileName)
            LoadXMLFileData();
    }
    #region 生成配置文件用的，以后在用到请保留，勿删除
    [ContextMenu("CreateXml")]
    public void CreateXml()
    {
        Debug.Log("转盘配置信息");
        List<LanguageData> datas = new List<LanguageData>();
        LanguageData tempData = new LanguageData();
        tempData.DataKey = "test";
        tempData.Content = "TestContent";
        datas.Add(tempData);
        datas.Add(tempData);
        FileUtil.writeConfigToFile("LanguageDataList", datas, false);
    }
    #endregion

}
#endregion
