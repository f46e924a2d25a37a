/*
 * An inspector button calls OnStartItem, which collects ObstacleGroup components on this object,
 * or else on it and its children, then walks each group's obstacleInfoList. Every entry whose
 * obstacleID is in idList gets the path-fly values and/or the skill-protect flag copied onto it,
 * depending on the two toggles. The count field is not reset between runs, so the logged total
 * keeps adding up over repeated clicks.
 */
using UnityEngine;

public class ItemTool:MonoBehaviour
{
    /// <summary>
    /// The button refers to OnStartItem by a string, so renaming that method breaks the button.
    /// </summary>
    [HowinInspectorButton("修改", "OnStartItem")]
    public bool test;
    [Header("障碍ID列表")]
    public int[] idList;
    
    /// <summary>
    /// Adds one per applied change: a matching obstacle with both toggles on adds 2.
    /// </summary>
    int count;

    [HowinInspectorLabel("是否路径击飞")]
    [HowinInspectorBoxStart(true)]
    public bool isPathFly;
    public Vector3 pathFlyCenter;
    public Vector3 pathFlyEnd;
    public float pathFlyTime;
    [HowinInspectorBoxEnd]
    public bool pathFly2;


    [HowinInspectorLabel("是否技能保护")]
    [HowinInspectorBoxStart(true)]
    public bool isSkillProtect;
    [HowinInspectorBoxEnd][HowinInspectorLabel("技能保护")]
    public bool skillProtect;


    public void OnStartItem()
    {
        var list = GetComponents<ObstacleGroup>();
        // GetComponents gives an empty array when nothing is found, so the length check is what
        // triggers the search that includes children.
        if (list == null || list.Length == 0)
        {
            list = GetComponentsInChildren<ObstacleGroup>();
            
        }


        HowinLog.Log("道路数量 ", list.Length);
        for(int i=0;i<list.Length;i++)
        {
            LoopInfo(list[i].obstacleInfoList);
        }

        HowinLog.Log("修改数量 ", count);

    }

    bool isFindId(int id)
    {
        // This is a linear search, and a null idList makes Array.IndexOf throw.
        return System.Array.IndexOf(idList, id) >= 0;
    }

    void LoopInfo( ObstacleComponentFieldInfoData[] infoList)
    {
        for (int i = 0; i < infoList.Length; i++)
        {
            var item = infoList[i];
            if (isFindId(item.obstacleID))
            {
                SetPathFly(item);

                SetSkillProtect(item);
            }
        }
    }


    void SetPathFly(ObstacleComponentFieldInfoData item)
    {
        // When the toggle is off, matched entries are left untouched and are not counted.
        if (!isPathFly)
        {
            return;
        }
        count++;

        item.obstacleData.pathFlyCenter = pathFlyCenter;
        item.obstacleData.pathFlyEnd = pathFlyEnd;
        item.obstacleData.pathFlyTime = pathFlyTime;
    }

    void SetSkillProtect(ObstacleComponentFieldInfoData item)
    {
        if (!isSkillProtect)
        {
            return;
        }
        count++;

        item.skillProtected = skillProtect;

    }

}
