using UnityEngine;
using System;
using System.Globalization;

[System.Serializable]
public class MapContentArr
{
    /// <summary>
    /// 场景ID
    /// </summary>
    public int SceneID = 1;
    /// <summary>
    /// 路线数组
    /// </summary>
    public MapContent[] mapContents;

}

/// <summary>
/// 配置格式说明
/// A:9_15:1.00 指定地图  9：地图ID  15：障碍物ID  1.00：速度(单位 秒)
/// 
/// R:9:1.00 随机地图         9：从地图库（MapLib）里随机  1.00：速度(单位 秒)
/// 
/// Z:9:1.00  打组          9：打组ID  1.00：速度(单位 秒)
/// 
/// Boss:1.00 交易地图     1.00：速度(单位 秒)
/// </summary>
[System.Serializable]
public class MapContent
{
    /// <summary>
    /// 速度间隔
    /// </summary>
    public float speed;

    /// <summary>
    /// 不同速度数组
    /// </summary>
    public float[] speeds;

    /// <summary>
    /// 地图类型
    /// </summary>
    public MapType type = MapType.指定;

    /// <summary>
    /// 地图ID
    /// </summary>
    public int mapID = 1;

    /// <summary>
    /// 障碍物ID
    /// </summary>
    public int obstacleID = 1;

    /// <summary>
    /// 装饰物ID
    /// </summary>
    public int decorationID = 1;

    /// <summary>
    /// 路径类型ID
    /// </summary>
    public int pathID = 1;

    public MapContent()
    {
        
    }

    /// <summary>
    /// 打印数据MapContent
    /// </summary>
    /// <param name="type"></param>
    /// <param name="mapID"></param>
    /// <param name="obstacleID"></param>
    /// <param name="speed"></param>
    /// <param name="decorationID"></param>
    /// <param name="pathID"></param>
    public MapContent(MapType type,int mapID,int obstacleID,float speed,int decorationID=1,int pathID=1)
    {
        this.type = type;
        this.mapID = mapID;
        this.obstacleID = obstacleID;
        this.speed = speed;
        this.decorationID = decorationID;
        this.pathID = pathID;
    }

    /// <summary>
    /// 最终数据解析结构体
    /// </summary>
    /// <param name="maps"></param>
    public MapContent(string maps)
    {
        string[] strs = maps.Split(':');
        //指定地图
        if (strs[0] == "A")
        {
            type = MapType.指定;
            string[] strs2 = strs[1].Split('_');
            mapID = int.Parse(strs2[0]);
            obstacleID = int.Parse(strs2[1]);
            speed = float.Parse(strs[2], CultureInfo.InvariantCulture);
        }
        else if (strs[0] == "R")
        {
            //随机地图
            type = MapType.随机;
            mapID = int.Parse(strs[1]);
            speed = float.Parse(strs[2], CultureInfo.InvariantCulture);
        }
        else if (strs[0] == "Z")
        {
            //打组地图
            type = MapType.打组;
            mapID = int.Parse(strs[1]);
            speed = float.Parse(strs[2], CultureInfo.InvariantCulture);
        }
        else if (strs[0] == "Boss")
        {
            //交易地图
            type = MapType.特殊;
            speed = float.Parse(strs[1], CultureInfo.InvariantCulture);
        }
    }
}

/// <summary>
/// 地图库（可与装饰物组合）
/// </summary>
[System.Serializable]
public class MapLib
{
    /// <summary>
    /// 地图库描述
    /// </summary>
    public string info = "地图库描述";

    /// <summary>
    /// 地图组
    /// </summary>
    public string maps = "3_1,3_2,3_3,3_4,3_5,3_15";
    /// <summary>
    /// 地图ID数组(大组ID)
    /// </summary>
    int[] mapIDs;

    /// <summary>
    /// 障碍物ID数组
    /// </summary>
    int[] obstacleIDs;

    /// <summary>
    /// 装饰物ID数组
    /// </summary>
    int[] decorationIDs;

    public MapLib()
    {

    }

    /// <summary>
    ///随机地图库 
    /// </summary>
    /// <param name="maps"></param>
    /// <param name="info"></param>
    public MapLib(string maps, string info)
    {
        this.maps = maps;
        this.info = info;
    }

    /// <summary>
    /// 获取对应位置的地图ID
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetMapID(int index)
    {
        if (mapIDs == null || mapIDs.Length == 0)
        {
            ParseData();
        }

        return mapIDs[index];
    }

    /// <summary>
    /// 获取对应位置的障碍物ID
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetObstacleID(int index)
    {
        if (obstacleIDs == null || obstacleIDs.Length == 0)
        {
            ParseData();
        }

        return obstacleIDs[index];
    }

    /// <summary>
    /// 获取对应位置的装饰物ID
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetDecorationID(int index)
    {
        if (obstacleIDs == null || decorationIDs.Length == 0)
        {
            ParseData();
        }

        return decorationIDs[index];
    }


   public MapContent[] GetMapContentArray(float speed)
    {
        ParseData();
        MapContent[] mapContents = new MapContent[mapIDs.Length];
        for (int i = 0; i < mapContents.Length; i++)
        {
            mapContents[i] = new MapContent(MapType.指定,mapIDs[i],obstacleIDs[i],speed,decorationIDs[i],1);
        }
        return mapContents;
    }
    /// <summary>
    /// 解析地图库数据
    /// </summary>
    void ParseData()
    {
        try
        {
            //1_2_3,4_5_6
            string[] strs = maps.Split(',');
            mapIDs = new int[strs.Length];
            obstacleIDs = new int[strs.Length];
            decorationIDs = new int[strs.Length];

            for (int i = 0; i < strs.Length; i++)
            {
                string[] s = strs[i].Split('_');
                mapIDs[i] = int.Parse(s[0]);
                obstacleIDs[i] = int.Parse(s[1]);
                if (s.Length > 2)
                {
                    decorationIDs[i] = int.Parse(s[2]);
                }
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e.Message);
        }
    }

    public int Count
    {
        get
        {
            if (obstacleIDs == null || obstacleIDs.Length == 0)
            {
                ParseData();
            }
            return mapIDs.Length;
        }
    }
}
