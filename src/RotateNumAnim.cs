///<summary>
/// 数字无限旋转脚本
/// 思路 3三个背景数字 中间数字指向自己 背景数字 一个数字减一 一个加一 从中间数字向上升的过程中 将数字减一上升开始 最终三个数字交换
/// </summary>
using UnityEngine;

public class RotateNumAnim : MonoBehaviour
{
    public UI_SpriteLabel topSprite;
    public UI_SpriteLabel midSprite;
    public UI_SpriteLabel btoSprite;
    public Vector3 topPos;
    public Vector3 midPos;
    public Vector3 btoPos;
    //目标数字 
    public int targetNum;
    /// <summary>
    /// Digit on the middle label, kept in 0..9 by the modulo below.
    /// </summary>
    private int curNum = 0;//最中间的数字
    public float speed = 1.0f;
    private bool isPositionRight = false;
    private float startTime = 0f;

    /// <summary>
    /// Sets the target but moves nothing; Update does the scrolling. The labels show the previous,
    /// current and next digit with wrap, e.g. curNum 0 gives 9, 0, 1. Adding 9 before the modulo
    /// avoids a negative result.
    /// </summary>
    public void MoveToNum(int _target)
    {
        targetNum = _target;
        topSprite.ShowContent(((curNum + 9) % 10) + "");
        midSprite.ShowContent((curNum) + "");
        if (curNum + 1 < 10)
        {
            btoSprite.ShowContent((curNum + 1) + "");
        }
        else
        {
            btoSprite.ShowContent("0");
        }
    }

    void StartAni()
    {
        if (targetNum == curNum)
        {
            return;
        }
    }
    void Update()
    {
        // On arrival the labels snap to their rest positions once; isPositionRight keeps this from
        // repeating each frame.
        if (targetNum == curNum)
        {
            if (!isPositionRight)
            {
                if(midSprite.transform.localPosition == midPos
                && topSprite.transform.localPosition == topPos
                && btoSprite.transform.localPosition == btoPos)
                {
                }
                else
                {
                    topSprite.transform.localPosition = topPos;
                    btoSprite.transform.localPosition = btoPos;
                    midSprite.transform.localPosition = midPos;
                }
                isPositionRight = true;
            }
        }
        else
        {
            isPositionRight = false;
            float deltaTime = Time.deltaTime;
            // Speed scales with the remaining gap, so farther targets scroll faster. Digits only
            // count upward, so going from 8 to 2 passes 9, 0 and 1, with the rate recomputed at
            // each digit.
            int curAbsSpped = Mathf.Abs(targetNum - curNum);
            startTime += deltaTime * curAbsSpped * speed;
            float tempTime = startTime;
            // startTime is the Lerp fraction, which Lerp clamps at 1, so mid lands exactly on
            // topPos and the equality test below can match. The top label is not moved during a
            // step.
            midSprite.transform.localPosition = Vector3.Lerp(midPos, topPos, tempTime);
            btoSprite.transform.localPosition = Vector3.Lerp(btoPos, midPos, tempTime);
            //上移完成
            if (midSprite.transform.localPosition == topPos)
            {
                curNum++;
                curNum = curNum % 10;
                startTime = 0f;
                // Rotates the roles: old bottom becomes mid, old mid becomes top, and old top
                // becomes bottom and takes the next digit. That label jumps back to btoPos on the
                // next frame's Lerp.
                UI_SpriteLabel temp = midSprite;
                midSprite = btoSprite;
                btoSprite = topSprite;
                topSprite = temp;
                //!数字自增长无边界model取余
                int tempNum = curNum + 1;
                tempNum = tempNum % 10;
                //! 边界处理
                btoSprite.ShowContent(tempNum + "");
            }
        }
    }
}
