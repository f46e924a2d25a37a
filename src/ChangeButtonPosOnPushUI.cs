/*
 * While targetObject is shown, it may swap the anchored positions and/or sizes of two
 * RectTransforms, when the DataController switch is on. Both Awake and Update apply it, and Update
 * acts only when the active state changes. While applied, the listed ChangeValueWithActiveState
 * components have setPos/setSize turned off. On hiding, the original order is restored and those
 * flags are turned back on.
 */
using UnityEngine;

/// <summary>
/// 目标物体显示时随机交换两个按钮的位置和大小
/// </summary>
public class ChangeButtonPosOnPushUI : MonoBehaviour {

    public GameObject targetObject;

    public RectTransform toChangeRecttransform1;
    public RectTransform toChangeRecttransform2;

    /// <summary>
    /// Index 0 belongs to the first RectTransform and index 1 to the second. This needs at least
    /// two entries whenever setPos is on, and size needs the same when setSize is on.
    /// </summary>
    public Vector3[] anchoredPos;

    public Vector2[] size;

    public bool setPos;

    public bool setSize;

    public ChangeValueWithActiveState[] toIgnoreComponents;

    private bool activeState;

    // Use this for initialization
    void Awake () 
    {
        // If the switch is off here, no values are applied at startup.
        activeState = targetObject.activeInHierarchy;

        //高级开关按钮+推荐游戏=推送中心
        if (DataController.instance.isAdvancedSwitchButton_Push())
        {
            if (activeState)
            {
                setValue();
            }
        }
    }
    private void reset()
    {
        for (int i = 0; i < toIgnoreComponents.Length; i++)
        {
            // Re-enables a component's own position or size handling only when it has more than
            // one value configured.
            toIgnoreComponents[i].setPos = toIgnoreComponents[i].anchoredPos.Length <= 1 ? false : true;
            toIgnoreComponents[i].setSize = toIgnoreComponents[i].size.Length <= 1 ? false : true;
        }

    }
    private void setValue(bool isReset = false)
    {
        int index1 = 0;
        int index2 = 1;
        if (!isReset)
        {
            // Swaps only for 51 to 99, which is 49 of 100 values. isReset always keeps the
            // unswapped order.
            if (UnityEngine.Random.Range(0, 100) > 50)
            {
                index1 = 1;
                index2 = 0;
            }
        }
        for (int i = 0; i < toIgnoreComponents.Length; i++)
        {
            toIgnoreComponents[i].setPos = false;
            toIgnoreComponents[i].setSize = false;
        }
        if (setPos)
        {
            toChangeRecttransform1.anchoredPosition = anchoredPos[index1];
            toChangeRecttransform2.anchoredPosition = anchoredPos[index2];
        }
        if (setSize)
        {
            toChangeRecttransform1.sizeDelta = size[index1];
            toChangeRecttransform2.sizeDelta = size[index2];
        }
    }
    void Update()
    {
        if (activeState != targetObject.activeInHierarchy)
        {
            //高级开关按钮+推荐游戏=推送中心
            if (DataController.instance.isAdvancedSwitchButton_Push())
            {
                activeState = targetObject.activeInHierarchy;
                // activeState is stored only while the switch is on, so a change made while it is
                // off is handled once it turns on.
                if (activeState)
                {
                    setValue();
                }
                else
                {
                    setValue(true);
                    reset();
                }
            }
        }
    }
}
