/*
 * Holds an ordered list of track entries, each three underscore-separated integers for scene,
 * ground and obstacle IDs. StringToID parses the entry at ID into SceneID, GroundID and
 * ObstaclesID. Unless isLoop is set, it then advances ID with wraparound and skips an upcoming
 * entry whose middle part is "Boss", switching GroundManager to the boss ground type. GetSceneId
 * reads the first field of any entry, and the CreateConfig context-menu command regenerates the
 * whole list.
 */
using Data;
using UnityEngine;

/// <summary>
/// 配置赛道表
/// </summary>
public class GroundsConfig : MonoBehaviour {
    /// <summary>
    /// 场景ID
    /// </summary>
    [HideInInspector]
    public int SceneID = 1;
    /// <summary>
    /// 地形ID
    /// </summary>
    [HideInInspector]
    public int GroundID;
    /// <summary>
    /// 障碍物ID
    /// </summary>
    [HideInInspector]
    public int ObstaclesID;
    /// <summary>
    /// 数组当前编号
    /// </summary>
    public int ID = 0;
    /// <summary>
    /// 解析字符串数组
    /// </summary>
    private string[] strs;
    /// <summary>
    /// 配置表是否轮询
    /// </summary>
    public bool isLoop = false;

    public string[] Config =
    {
        "1_1_0", "1_1_1", "1_0_2","1_0_3",
        "1_1_0", "1_1_1", "1_1_2","1_1_3","1_1_4",
        "1_2_0", "1_2_1", "1_2_2","1_2_3","1_2_4",
        "1_3_0", "1_3_1", "1_3_2","1_3_3","1_3_4",
        "1_4_0", "1_4_1", "1_4_2","1_4_3","1_4_4","1_4_5","1_4_6","1_4_7","1_4_8","1_4_9",
        "2_0_0", "2_0_1", "2_0_2"
    };

    /// <summary>
    /// 解析 xx_xx_xx 的 TrackID
    /// </summary>
    public void StringToID()
    {
        strs = Config[ID].Split('_');
        // An entry not split into exactly three parts leaves the three IDs unchanged; a
        // non-numeric part makes int.Parse throw.
        if (strs.Length == 3)
        {
            SceneID = int.Parse(strs[0]);
            GroundID = int.Parse(strs[1]);
            ObstaclesID = int.Parse(strs[2]);
            Debug.Log("ID:" + ID + " str:" + Config[ID] + " GroundID:" + GroundID + " ObstaclesID:" + ObstaclesID);
        }

        if (!isLoop)
        {
            //动态读取下一条数据只做缓读取不做改变
            ID++;
            // Wraps to the start: with 32 entries, ID 31 becomes 0. When isLoop is true ID never
            // moves, so every call re-reads the same entry.
            ID %= Config.Length;
            strs = Config[ID].Split('_');
            // The next entry must contain an underscore or strs[1] throws; a boss entry is passed
            // over, so the following call parses the entry after it.
            if (strs[1] == "Boss")
            {
                GroundManager.instance.groundType = GroundType.Boss;
                ID++;
                ID %= Config.Length;
                Debug.Log("ID:" + ID + " Enter Boss Scene!!");
            }
        }
    }
    
    /// <summary>
    /// 直接根据id获取场景id(xx_xx_xx)
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetSceneId(int id)
    {
        strs = Config[id].Split('_');
        // There is no range check on id, so an out-of-range index throws.
        return System.Convert.ToInt32(strs[0]);
    }

    [ContextMenu("CreateConfig")]
    private void CreateConfig()
    {
        // Blocks are laid out in order: prefix 1 uses cellNum, prefix 2 trackNum and prefix 3
        // trackNum2, each restarting the middle number at 1; 76 + 28 + 28 gives 132 entries, from
        // "1_1_0" to "3_5_2".
        int[] cellNum = { 13, 13, 26, 13, 11 };//场景中含有的赛道数
        int[] trackNum = { 10, 5, 5, 5, 3 };//爬升赛道数
        int[] trackNum2 = { 10, 5, 5, 5, 3 };//浸没赛道数
        int scene = 1;

        int configNum = 0;
        for(int i = 0; i < cellNum.Length; i++)
        {
            configNum += cellNum[i];
        }
        for (int i = 0; i < trackNum.Length; i++)
        {
            configNum += trackNum[i];
        }
        for (int i = 0; i < trackNum2.Length; i++)
        {
            configNum += trackNum2[i];
        }
        Config = new string[configNum];
        int num = 0;
        int s = 1;
        for (int i = 0; i < cellNum.Length; i++)
        {
            for (int j = 0; j < cellNum[i]; j++)
            {
                Config[num] = s + "_" + scene + "_" + j;
                num++;
            }
            scene++;
        }

        scene = 1;
        s = 2;
        for (int i = 0; i < trackNum.Length; i++)
        {
            for (int j = 0; j < trackNum[i]; j++)
            {
                Config[num] = s + "_" + scene + "_" + j;
                num++;
            }
            scene++;
        }

        s = 3;
        scene = 1;
        for (int i = 0; i < trackNum2.Length; i++)
        {
            for (int j = 0; j < trackNum2[i]; j++)
            {
                Config[num] = s + "_" + scene + "_" + j;
                num++;
            }
            scene++;
        }
    }
}
