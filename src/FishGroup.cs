using UnityEngine;

/// <summary>
/// FishGroup
///  | - FishLevelGroup
///    | - FishSpeciesControlArray[levelControl]
///      | - FishSpeciesControl[2000span]
///        | - FishSpeciesArray[same fishId random array]
/// 鱼群
/// </summary>
public class FishGroup : MonoBehaviour
{
    /// <summary>
    /// 新增空管理
    /// </summary>
    public FishLevelGroup AddEmpty(bool isActive)
    {
        GameObject g = new GameObject();
        g.transform.parent = this.transform;
        g.SetActive(isActive);
        return g.AddComponent<FishLevelGroup>();
    }

    /// <summary>
    /// 导入编辑的数据
    /// </summary>
    public void ImportGroupData(string roadName)
    {
        while (transform.childCount > 0)
        {
            DestroyImmediate(transform.GetChild(0).gameObject);
        }

        FishGroupData data = ImportXMLDataInEditorMode(roadName);

        if (data != null)
        {
            SetFishGroupData(data, true);
        }
    }

    /// <summary>
    /// 导出编辑的数据
    /// </summary>
    public void ExportGroupData(string roadName)
    {
        XMLReader<FishGroupData> xmlReader = new XMLReader<FishGroupData>(dir, GetFileName(roadName));
        xmlReader.ExportXMLDataInEditorMode(GetFishGroupData());
    }
    private FishGroupData ImportXMLDataInEditorMode(string roadName)
    {
        XMLReader<FishGroupData> xmlReader = new XMLReader<FishGroupData>(dir, GetFileName(roadName));
        return xmlReader.ImportXMLDataInEditorMode();
    }
    public static FishGroupData ImportXMLDataInPlayingMode(string roadName)
    {
        return XMLReader<FishGroupData>.ImportXMLDataInPlayingMode("data/" + GetFileName(roadName));
    }

    /// <summary>
    /// 导入FishGroup数据
    /// </summary>
    public void SetFishGroupData(FishGroupData data, bool isActive)
    {
        if (data.fishLevelGroupArray != null && data.fishLevelGroupArray.Length > 0)
        {
            for (int i = 0; i < data.fishLevelGroupArray.Length; i++)
            {
                FishLevelGroup fishLevelGroup = AddEmpty(isActive);
                fishLevelGroup.SetFishLevelGroupData(data.fishLevelGroupArray[i]);
            }
        }
    }

    /// <summary>
    /// 取得FishGroup数据
    /// </summary>
    public FishGroupData GetFishGroupData()
    {
        FishGroupData fishGroupData = new FishGroupData();
        fishGroupData.roadName = transform.parent.name;

        int len = transform.childCount;
        if (len > 0)
        {
            fishGroupData.fishLevelGroupArray = new FishLevelGroupData[len];
            for (int i = 0; i < len; i++)
            {
                FishLevelGroup fishLevelGroup = transform.GetChild(i).GetComponent<FishLevelGroup>();
                fishGroupData.fishLevelGroupArray[i] = fishLevelGroup.GetFishLevelGroupData();
            }
        }

        return fishGroupData;
    }

    public int GetCurrentGroupIndex(FishGroupData[] list, FishGroupData data)
    {
        if (list != null && list.Length > 0)
        {
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i].roadName == data.roadName)
                {
                    return i;
                }
            }
        }

        return -1;
    }

    public int GetCurrentGroupIndex(FishGroupData[] list, string roadName)
    {
        if (list != null && list.Length > 0)
        {
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i].roadName == roadName)
                {
                    return i;
                }
            }
        }

        return -1;
    }

    public void ShowFishLevelGroup(int level, int obstacleId)
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            Transform child = this.transform.GetChild(i);
            FishLevelGroup fishLevelGroup = child.GetComponent<FishLevelGroup>();
            if (fishLevelGroup.obstacleId == obstacleId)
            {
                child.gameObject.SetActive(false);
                child.gameObject.SetActive(true);
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    public void HideFishLevelGroup(int obstacleId)
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            Transform child = this.transform.GetChild(i);
            FishLevelGroup fishLevelGroup = child.GetComponent<FishLevelGroup>();
            if (fishLevelGroup.obstacleId == obstacleId)
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    private int Comparison(FishGroupData data1, FishGroupData data2)
    {
        return data1.roadName.CompareTo(data2.roadName);
    }

    private static string dir = "Assets/Resources/data";
    private static string fileName = "FishGroupData_$.xml";

    private static string GetFileName(string roadName)
    {
        return fileName.Replace("$", roadName.Replace("Road_", ""));
    }
}
public class FishGroupData
{
#if UNITY_EDITOR
    [HowinInspectorLabel("马路名字")]
    [HowinInspectorReadonly(true)]
#endif
    public string roadName;
    public FishLevelGroupData[] fishLevelGroupArray;
}
public class FishLevelGroupData
{
    public int obstacleId;
    public string name;
    public FishSpeciesControlArrayData[] fishSpeciesControlArrayList;
}
public class FishSpeciesControlArrayData
{
    public string name;
    public float[] localPosition;
    public float[] localRotation;
    public FishSpeciesControlData[] fishSpeciesControlArray;
}
public class FishSpeciesControlData
{
    public string name;
    public FishSpeciesData[] fishSpeciesData;
    public float[] localPosition;
    public float[] localRotation;
    public float showTime;
}
[System.Serializable]
public class FishSpeciesData
{
    [HowinInspectorTag("鱼")]
    [HowinInspectorLabel("鱼ID")]
    public int fishId;
    public int[] fishIds;
    [HowinInspectorLabel("概率")]
    public int probability;

    [HowinInspectorLabel("路径点偏移")]
    public Vector3 posGap;
    [HowinInspectorLabel("路径点时间偏移")]
    public float timeGap;
    [HowinInspectorLabel("延迟时间最小")]
    public float delayTimeMin;
    [HowinInspectorLabel("延迟时间最大")]
    public float delayTimeMax;
    [HowinInspectorLabel("曲线移动速度")]
    public float curveSpeed;

    [HowinInspectorLabel("逃离的最近点点")]
    public Vector3 leaveMin;
    [HowinInspectorLabel("逃离的最远点点")]
    public Vector3 leaveMax;

    [HowinInspectorLabel("路径控制器序号")]
    [HowinInspectorTag("进入")]
    public int splineInd = 0;
    [HowinInspectorLabel("开始运动距离")]
    public float runDistanc = 100;
    [HowinInspectorLabel("开始逃离距离")]
    [HowinInspectorTag("逃离")]
    public float leaveDistanc = 20;
    [HowinInspectorLabel("逃离掉头最小时间")]
    public float leaveRotTimeMin = 0.2f;
    [HowinInspectorLabel("逃离掉头最大时间")]
    public float leaveRotTimeMax = 0.6f;
    [HowinInspectorLabel("逃离行走最小时间")]
    public float leaveDisTimeMin = 0.4f;
    [HowinInspectorLabel("逃离行走最大时间")]
    public float leaveDisTimeMax = 0.8f;
    [HowinInspectorLabel("逃离方向随机")]
    public bool leaveDir = true;
}
