/*
 * Makes one scene object a test reference. CheckItem accepts only obstacles whose obstacleID
 * matches this object's ObstacleComponent, and CopyToFunc pushes this object's animation settings
 * onto the components in copyToList. The static instance is whichever tool ran Awake last, so
 * CheckItem and GetTarget depend on Awake having run.
 */
using UnityEngine;

public class ObstacleComponentTestTool : MonoBehaviour
{
 public static ObstacleComponentTestTool instace;
 
 //---------------------------------------------
   [HowinInspectorButton("复制到", "CopyToFunc")]
   [HowinInspectorBoxStart(true)]
   public bool copyToBlnS;

   public ObstacleComponent[] copyToList;
   [HowinInspectorBoxEnd]
   public bool copyToBlnE;
   //---------------------------------------------

    void Awake()
    {
            instace = this;
    }

    /// <summary>
    /// 检查某个test是否要被执行
    /// </summary>
    /// <returns></returns>
    public static bool CheckItem(ObstacleComponent itemVal)
    {
        if (instace == null)
            return false;

        ObstacleComponent tmp = instace.GetComponent<ObstacleComponent>();
        if (tmp == null)
            return false;

        // Only a matching obstacleID counts; a missing tool or missing component also gives false.
        if (tmp.obstacleID != itemVal.obstacleID)
            return false;

        return true;
    }

    /// <summary>
    /// 获取目标对象
    /// </summary>
    /// <returns></returns>
    public ObstacleComponent GetTarget()
    {
        return instace.GetComponent<ObstacleComponent>();
    }

    private void CopyToFunc()
    {
        // Copies from this object's own component, not from the static instance.
        ObstacleComponent testTarget = this.GetComponent<ObstacleComponent>();
        for (int i = 0; i < copyToList.Length; i++)
        {
            if (copyToList[i] != null)
            {
                copyToList[i].multiAnimTriggerData.SetData(testTarget.multiAnimTriggerData);
                copyToList[i].multiAnimDef.SetData(testTarget.multiAnimDef);
                ObstacleMultiAnimData[] list = copyToList[i].multiAnimList;
                // Entries are copied by index: extra target entries keep their data and extra
                // source entries are skipped.
                for (int j = 0; j < list.Length; j++)
                {
                    if (testTarget.multiAnimList.Length > j)
                    {
                        list[j].SetData(testTarget.multiAnimList[j]);
                    }
                }
            }
        }
    }
}
