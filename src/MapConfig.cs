/*
 * Carries one resolved map step for the caller: the scene, map, obstacle, decoration and path IDs,
 * plus the speed and an optional array of alternative speeds.
 */
using System;

public class MapConfig
{
     

    /// <summary>
    /// This constructor leaves speeds null.
    /// </summary>
    public MapConfig(MapType type,int sceneID,int mapID,int obstacleID,float speed,int decorationID=1,int pathID=1)
    {
        this.type = type;
        this.sceneID = sceneID;
        this.mapID = mapID;
        this.obstacleID = obstacleID;
        this.speed = speed;
        this.decorationID = decorationID;
        this.pathID = pathID;
    }
    /// <summary>
    /// A call that leaves out speeds binds to the first constructor, because every argument it is
    /// given matches a parameter there without filling in a default.
    /// </summary>
    public MapConfig(MapType type, int sceneID, int mapID, int obstacleID, float speed, int decorationID = 1, int pathID = 1, float[] speeds = null)
    {
        this.type = type;
        this.sceneID = sceneID;
        this.mapID = mapID;
        this.obstacleID = obstacleID;
        this.speed = speed;
        // The speeds array is copied so that later writes to the caller's array do not reach this
        // config. GetNextMapContent passes each MapContent's shared speeds array here.
        this.speeds =new float[speeds.Length];
        Array.Copy(speeds, this.speeds, speeds.Length);
        this.decorationID = decorationID;
        this.pathID = pathID;
    }
    /// <summary>
    /// 场景ID
    /// </summary>
    public int sceneID;
    /// <summary>
    /// 地图ID
    /// </summary>
    public int mapID;

    /// <summary>
    /// 障碍物ID
    /// </summary>
    public int obstacleID;

    /// <summary>
    /// 速度间隔
    /// </summary>
    public float speed;

    /// <summary>
    /// 不同速度数组
    /// </summary>
    public float[] speeds;

    /// <summary>
    /// 装饰物ID
    /// </summary>
    public int decorationID;

    /// <summary>
    /// 地图类型
    /// </summary>
    public MapType type = MapType.指定;

    /// <summary>
    /// 路径类型ID
    /// </summary>
    public int pathID = 1;
}
