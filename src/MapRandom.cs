/*
 * Walks the configured scenes entry by entry and turns each MapContent into one MapConfig per
 * GetNextMapContent call. Random, group and random-group entries are expanded through MapLib
 * strings in the "map_obstacle[_decoration[_path]]" form. Four cursors hold the position: SceneID
 * is a 1-based index into mapContentArrList, SceneMapId is the 0-based index of the next entry,
 * ArrayMapId is the step inside a group, and RandomPackMapId is the chosen random group, where -1
 * means none is chosen yet. Start must run before the walk, because it publishes self and sizes
 * sceneLoopCount. GetRoadCount and GetAllMapID only read the configuration to count or collect map
 * IDs.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class MapRandom : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it is null until that has run.
    /// </summary>
    public static MapRandom self;

    /// <summary>
    /// 设置关卡场景和顺序
    /// </summary>
    public MapContentArr[] mapContentArrList = new MapContentArr[0];

    /// <summary>
    /// 所有地图库
    /// </summary>
    public MapLib[] mapLib = new MapLib[] { new MapLib("3_1,3_2,3_3,3_4,3_5,3_15", "纯岩石") };

    /// <summary>
    /// 所有打组
    /// </summary>
    public MapLib[] mapPackage = new MapLib[] { new MapLib("1_16,1_17", "连续螃蟹难") };

    /// <summary>
    ///随机打组 随机打组ID
    /// </summary>
    public MapLib[] mapPackageIDsArr = new MapLib[] { new MapLib("1,2", "连续螃蟹难") };


    /// <summary>
    /// 设置关卡场景数量
    /// </summary>
    public int sceneNum = 3;


    /// <summary>
    /// 新场景ID
    /// </summary>
    public int SceneID;



    /// <summary>
    /// 当前关卡ID
    /// </summary>
    [HideInInspector]
    public int SceneMapId = 0;
    /// <summary>
    /// The position inside the current group. The scene cursor moves on only after the last entry
    /// of the group has been returned.
    /// </summary>
    [HideInInspector]
    public int ArrayMapId = 0;
    /// <summary>
    /// Index into the ID list of the current random group. -1 makes the next random-group entry
    /// pick a group again.
    /// </summary>
    [HideInInspector]
    public int RandomPackMapId = 0;

    /// <summary>
    /// 地面ID
    /// </summary>
    [HideInInspector]
    private int GroundID;

    /// <summary>
    /// GroundID, ObstaclesID, DecorationID and PathID are written by ParseConfig and read straight
    /// after it, when the MapConfig is built.
    /// </summary>
    [HideInInspector]
    private int ObstaclesID;
    /// <summary>
    /// 速度间隔
    /// </summary>
    [HideInInspector]
    private float Speed;

    /// <summary>
    /// 装饰物ID
    /// </summary>
    [HideInInspector]
    private int DecorationID;
    /// <summary>
    /// 路径类型ID
    /// </summary>
    [HideInInspector]
    private int PathID;

    /// <summary>
    /// 速度数组长度
    /// </summary>
    public static int SPEED_NUM = 2;

    /// <summary>
    /// 地图循环过次数
    /// </summary>
    [HideInInspector]
    public int[] sceneLoopCount;

    /// <summary>
    /// 地面类型数组
    /// </summary>
    MapContent[] mapIndexTable;

    /// <summary>
    /// 地图库
    /// </summary>
    MapLib[] mapTable;
    /// <summary>
    /// The library that the latest random, group or random-group step read from.
    /// </summary>
    private MapLib m_mapLib;

    /// <summary>
    /// 随机选中的地图配置
    /// </summary>
    private string roadStr = "";

    /// <summary>
    /// Leaving debug mode always starts the walk at scene 1, entry 0. In debug mode, SceneID keeps
    /// its inspector value and the entry index starts at mapContentStartID - 1, clamped to 0.
    /// </summary>
    void Start()
    {
        self = this;
        // One loop counter for each scene position. GetNextMapContent increments it each time that
        // scene's list runs out.
        sceneLoopCount = new int[mapContentArrList.Length];

        if (!isDebug)
        {
            SceneID = 1;
            SceneMapId = 0;
        }
        else
        {
            SceneMapId = mapContentStartID - 1;
            if (SceneMapId < 0) SceneMapId = 0;
        }
        RandomPackMapId = -1;
        ArrayMapId = 0;
    }

    /// <summary>
    /// 列出所有场景ID
    /// </summary>
    [ContextMenu("GetAllSceneID")]
    public int[] GetAllSceneID()
    {
        int[] dic = new int[mapContentArrList.Length];
        for (int i = 0; i < mapContentArrList.Length; i++)
        {
            dic[i] = mapContentArrList[i].SceneID;
            Debug.Log(dic[i]);
        }
        return dic;
    }

    /// <summary>
    /// 列出所有地图ID
    /// </summary>
    [ContextMenu("GetAllMapID")]
    public Dictionary<int, Dictionary<int, LoadMapInfo>> GetAllMapID()
    {
        // Scene configs that share a SceneID are merged into one map-ID dictionary.
        Dictionary<int, Dictionary<int, LoadMapInfo>> mapIDs = new Dictionary<int, Dictionary<int, LoadMapInfo>>();
        for (int i = 0; i < mapContentArrList.Length; i++)
        {
            var sceneID = mapContentArrList[i].SceneID;
            var mapContents = mapContentArrList[i].mapContents;

            if (mapIDs.ContainsKey(sceneID))
            {
                for (int j = 0; j < mapContents.Length; j++)
                {
                    GetMapContentMapIDS(mapContents[j], mapIDs[sceneID]);
                }
            }
            else
            {
                Dictionary<int, LoadMapInfo> dic = new Dictionary<int, LoadMapInfo>();
                for (int j = 0; j < mapContents.Length; j++)
                {
                    GetMapContentMapIDS(mapContents[j], dic);
                }
                mapIDs.Add(sceneID, dic);
            }
        }
        foreach (var item in mapIDs.Keys)
        {
            Debug.Log(item + "--------------------------->");
            var dic = mapIDs[item];
            foreach (var item2 in dic.Keys)
            {
                Debug.Log("地图ID:" + item2 + "  加载次数:" + dic[item2].num);
            }
        }
        return mapIDs;
    }

    
    /// <summary>
    /// 获取路线的数量
    /// </summary>
    /// <param name="id">路线Id</param>
    /// <returns></returns>
    public int GetRoadCount(int id)
    {
        // The id is 1-based.
        var mapContents = mapContentArrList[id - 1].mapContents;
        int count = 0;
        for (int i = 0; i < mapContents.Length; i++)
        {
            var mapContent = mapContents[i];
            // Counts the maps an entry will yield. Specified and random entries count 1 each, a
            // group counts its entries, and a random group counts every group in its set, not just
            // one. Special entries count 0.
            switch (mapContent.type)
            {
                case MapType.指定:
                    count += 1;
                    break;
                case MapType.随机:
                    count += 1;
                    break;
                case MapType.打组:
                    // A too-large group ID is only logged, and that entry adds nothing to the
                    // count.
                    if (mapContent.mapID > mapPackage.Length)
                    {
                        Debug.LogError("打组ID超过组数量");
                    }
                    else
                    {
                        var pack = mapPackage[mapContent.mapID - 1];
                        var array = pack.maps.Split(',');
                        count += array.Length;
                    }
                    break;
                case MapType.随机组:

                    var packArr = mapPackageIDsArr[mapContent.mapID - 1];
                    var idsStr = packArr.maps.Split(',');
                    for (int j = 0; j < idsStr.Length; j++)
                    {
                        var id2 = int.Parse(idsStr[j]);
                        var pack = mapPackage[id2 - 1];
                        count += pack.maps.Split(',').Length;
                    }
                    break;
                default:
                    break;
            }
        }
        Debug.Log("GetRoadCount:" + count);
        return count;
    }

    /// <summary>
    /// 获取下一张地图的信息
    /// </summary>
    /// <returns></returns>
    public MapConfig GetNextMapContent()
    {
        //指定场景地图数组
        mapIndexTable = mapContentArrList[SceneID - 1].mapContents;
        // In debug mode the walk cycles over the 1-based inclusive range from mapContentStartID to
        // mapContentEndID. For example, with start 3 and end 5, indices 2 to 4 repeat.
        if (isDebug)
        {
            if (SceneMapId > mapContentEndID - 1)
            {
                SceneMapId = mapContentStartID - 1;
                ArrayMapId = 0;
            }
        }

        // Once the scene's list runs out, the walk moves to the next scene position and wraps
        // around. With 3 scenes, SceneID 3 becomes 4 and then 1. The recursive call then resolves
        // entry 0 of the new scene.
        if (SceneMapId >= mapIndexTable.Length)
        {
            sceneLoopCount[SceneID - 1]++;
            SceneMapId = 0;
            ArrayMapId = 0;
            SceneID = SceneID + 1;
            if (SceneID > mapContentArrList.Length)
                SceneID -= mapContentArrList.Length;
            return GetNextMapContent();
        }

        //获得该组的地图Id
        MapContent content = mapIndexTable[SceneMapId];

        //初始化速度数组
        if (content.speeds == null)
        {
            // SPEED_NUM slots are allocated. Only slot 0 gets the entry's speed, and the others
            // stay 0. The array is stored on the shared MapContent, so later calls reuse it.
            content.speeds = new float[SPEED_NUM];
            content.speeds[0] = content.speed;
        }

        if (content.type == MapType.指定)
        {
            SceneMapId++;
            return new MapConfig(content.type, mapContentArrList[SceneID - 1].SceneID, content.mapID, content.obstacleID, content.speed, content.decorationID, content.pathID, content.speeds);
        }
        else if (content.type == MapType.随机)
        {
            // The integer overload of Random.Range excludes its maximum, so any entry of the
            // library can be picked. The result is reported as a specified map.
            m_mapLib = mapLib[content.mapID - 1];
            string[] strs = m_mapLib.maps.Split(',');
            roadStr = strs[UnityEngine.Random.Range(0, strs.Length)];

            ParseConfig(roadStr);
            strs = null;

            SceneMapId++;
            return new MapConfig(MapType.指定, mapContentArrList[SceneID - 1].SceneID, GroundID, ObstaclesID, content.speed, DecorationID, PathID, content.speeds);
        }
        else if (content.type == MapType.特殊)
        {
            SceneMapId++;
            // Special entries always report obstacle 0.
            return new MapConfig(content.type, mapContentArrList[SceneID - 1].SceneID, content.mapID, 0, content.speed, content.decorationID, content.pathID, content.speeds);
        }
        else if (content.type == MapType.打组)
        {
            m_mapLib = mapPackage[content.mapID - 1];
            string[] strs = m_mapLib.maps.Split(',');
            // Returns one group entry per call. For group "1_16,1_17", the first call returns map
            // 1 with obstacle 16 and sets ArrayMapId to 1. The second call returns obstacle 17,
            // and since 2 >= 2, it resets ArrayMapId and advances SceneMapId.
            string temp = strs[ArrayMapId];

            ParseConfig(temp);

            ArrayMapId++;
            if (ArrayMapId >= strs.Length)
            {
                SceneMapId++;
                ArrayMapId = 0;
            }

            return new MapConfig(MapType.指定, mapContentArrList[SceneID - 1].SceneID, GroundID, ObstaclesID, content.speed, DecorationID, PathID, content.speeds);
        }
        else if (content.type == MapType.随机组)
        {
            //随机地图组ID
            var temp = mapPackageIDsArr[content.mapID - 1].maps;

            var strArrs = temp.Split(',');

            // The group is drawn only once per random-group entry. It is then walked exactly like
            // a fixed group.
            if (RandomPackMapId < 0) RandomPackMapId = UnityEngine.Random.Range(0, strArrs.Length);

            var packID = int.Parse(strArrs[RandomPackMapId]);

            m_mapLib = mapPackage[packID - 1];
            string[] strs = m_mapLib.maps.Split(',');
            string temp2 = strs[ArrayMapId];

            ParseConfig(temp2);

            ArrayMapId++;
            if (ArrayMapId >= strs.Length)
            {
                ArrayMapId = 0;
                // Clearing the choice lets the next random-group entry draw a new group.
                RandomPackMapId = -1;
                SceneMapId++;
            }

            return new MapConfig(MapType.指定, mapContentArrList[SceneID - 1].SceneID, GroundID, ObstaclesID, content.speed, DecorationID, PathID, content.speeds);
        }
        else return null;
    }

    /// <summary>
    /// 解析地图配置
    /// </summary>
    /// <param name="str"></param>
    void ParseConfig(string str)
    {
        // Decoration defaults to 0 and path to 1 when absent. For example, "3_15" gives ground 3,
        // obstacles 15, decoration 0 and path 1, while "3_1_2_4" gives decoration 2 and path 4.
        string[] strs = str.Split('_');
        GroundID = int.Parse(strs[0]);
        ObstaclesID = int.Parse(strs[1]);
        if (strs.Length >= 3)
            DecorationID = int.Parse(strs[2]);
        else DecorationID = 0;
        if (strs.Length >= 4)
            PathID = int.Parse(strs[3]);
        else PathID = 1;
    }

    /// <summary>
    /// 获得角色进入游戏时显示的第一张关卡背景场景ID
    /// </summary>
    public int GetFirstSceneID()
    {
        // Returns the configured SceneID of the scene at the current position. It can differ from
        // the 1-based position in this class's SceneID.
        return mapContentArrList[SceneID - 1].SceneID;
    }

    /// <summary>
    /// 跳过n张，N从1开始
    /// </summary>
    public MapConfig SkipMap(int skipNum)
    {
        // SceneMapId already points at the next entry, so SkipMap(1) drops that entry and returns
        // the one after it. Any partly consumed group is abandoned. A skip past the end moves to
        // entry 0 of the next scene, and the excess is not carried over.
        SceneMapId += skipNum;
        ArrayMapId = 0;
        RandomPackMapId = -1;
        return GetNextMapContent();
    }

    /// <summary>
    /// Both arguments are 1-based. Out-of-range input returns null and leaves the cursors
    /// unchanged.
    /// </summary>
    public MapConfig GotoNewSceneAndMap(int sceneId, int mapId)
    {
        if (sceneId > 0 && sceneId <= mapContentArrList.Length)
        {
            var sceneArr = mapContentArrList[sceneId - 1];
            if (sceneArr != null)
            {
                if (mapId > 0 && mapId <= sceneArr.mapContents.Length)
                {
                    SceneID = sceneId;
                    SceneMapId = mapId - 1;  //当前关卡ID
                    ArrayMapId = 0;
                    RandomPackMapId = -1;
                    return GetNextMapContent();
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the 0-based index of the entry that will be used next.
    /// </summary>
    public int GetSceneMapID()
    {
        return SceneMapId;
    }

    public int GetSceneMapCount(int sceneID)
    {
        if (sceneID <= mapContentArrList.Length && sceneID > 0)
        {
            return mapContentArrList[sceneID - 1].mapContents.Length;
        }
        else
        {
            Debug.LogError("sceneID：" + sceneID + "无效！");
            return 0;
        }
    }

    /// <summary>
    /// 重置随机地图数据
    /// </summary>
    public void ResetMapRandom()
    {
        // Always resets to scene 1, entry 0, even in debug mode.
        SceneMapId = 0;
        SceneID = 1;
        for (int i = 0; i < sceneLoopCount.Length; i++)
        {
            sceneLoopCount[i] = 0;
        }
        RandomPackMapId = -1;
        ArrayMapId = 0;
    }

    /// <summary>
    /// Holds the map ID last passed to AddToMapDiction, across all entries and scenes and across
    /// repeated calls.
    /// </summary>
    int LoadMapInfoPreMapID;

    /// <summary>
    /// 收集所有地图ID
    /// </summary>
    void GetMapContentMapIDS(MapContent mapContent, Dictionary<int, LoadMapInfo> mapIDs)
    {
        // Errors such as a bad library index are logged with the entry's fields. IDs added before
        // the error stay in the dictionary, and the sweep goes on with the next entry.
        try
        {
            switch (mapContent.type)
            {
                case MapType.指定:
                    AddToMapDiction(mapIDs, mapContent.mapID);
                    break;
                case MapType.打组:
                    var lib = mapPackage[mapContent.mapID - 1];
                    for (int i = 0; i < lib.Count; i++)
                    {
                        AddToMapDiction(mapIDs, lib.GetMapID(i));
                    }
                    break;
                case MapType.随机:
                    lib = mapLib[mapContent.mapID - 1];
                    for (int i = 0; i < lib.Count; i++)
                    {
                        AddToMapDiction(mapIDs, lib.GetMapID(i));
                    }
                    break;
                case MapType.随机组:
                    var temp = mapPackageIDsArr[mapContent.mapID - 1].maps;
                    var strArrs = temp.Split(',');
                    for (int i = 0; i < strArrs.Length; i++)
                    {
                        var packID = int.Parse(strArrs[i]);
                        var dd = mapPackage[packID - 1];
                        for (int j = 0; j < dd.Count; j++)
                        {
                            AddToMapDiction(mapIDs, dd.GetMapID(j));
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message + "  " + mapContent.type + " " + mapContent.mapID + "  " + mapContent.obstacleID + "  " + mapContent.speed);
        }
    }

    /// <summary>
    /// 加入地图库
    /// </summary>
    /// <param name="mapIDs"></param>
    /// <param name="mapID"></param>
    void AddToMapDiction(Dictionary<int, LoadMapInfo> mapIDs, int mapID)
    {
        // num starts at 1 and becomes 2 only when the same map ID is added twice in a row. For
        // example, group "1_16,1_17" yields map 1 then map 1 again, so num becomes 2. A repeat
        // that is not back to back leaves num at 1.
        if (!mapIDs.ContainsKey(mapID))
        {
            mapIDs.Add(mapID, new LoadMapInfo(mapID, 1));
        }
        else
        {
            if (mapID == LoadMapInfoPreMapID)
            {
                mapIDs[mapID].num = 2;
            }
        }
        LoadMapInfoPreMapID = mapID;
    }

    public int mapContentStartID, mapContentEndID;
    public bool isDebug ,isShowDecorationID,isShowPathID;
}

/// <summary>
/// Pairs a map ID with the 1 or 2 load count that AddToMapDiction records.
/// </summary>
public class LoadMapInfo
{
    public LoadMapInfo(int mapID, int num)
    {
        this.mapID = mapID;
        this.num = num;
    }
    public int mapID;
    public int num;
}


/// <summary>
/// 地图加载类型
/// </summary>
public enum MapType
{
    /// <summary>
    /// Random, group and random-group entries are all returned as specified maps. Only specified
    /// and special entries keep their own type in the MapConfig.
    /// </summary>
    指定 = 0,
    随机 = 1,
    打组 = 2,
    特殊 = 3,
    随机组 = 4
}
