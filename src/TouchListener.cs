/*
 * Turns a one-finger horizontal swipe, or the A and D keys, into a next/previous callback. It does
 * so only while the owner container is the top panel reported by UIManager. A gesture arms on a
 * Began touch and stores its first point. It fires once, when horizontal travel reaches the
 * threshold within the angle window. It then stays silent until all fingers lift.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 滑屏下一个上一个 时间监听
/// </summary>
/// <param name="isNext"></param>
public delegate void OnSliderEvent(bool isNext);

/// <summary>
/// 触摸监听
/// </summary>
public class TouchListener : MonoBehaviour
{
    private Vector2 mouse = Vector2.zero;
    private Vector2 mouseUp = Vector2.up;
    private bool activeT = false;
    /// <summary>
    /// Limit on the dot product between screen-up and the swipe direction. A move of (30,10) gives
    /// about 0.32 and counts as horizontal; (10,30) gives about 0.95 and is rejected.
    /// </summary>
    private float angleValue = 0.6f;
    /// <summary>
    /// Minimum horizontal travel in screen pixels, measured from the first recorded touch point.
    /// </summary>
    private float length = 20;
    private bool beganTouch = false;
    private bool lockPos = false;

    /// <summary>
    /// Defaults to this GameObject in Awake unless RegisterOwnerContainer set it earlier.
    /// </summary>
    private GameObject ownerContainer;


    public OnSliderEvent mOnSliderListener;

    void Awake()
    {
        if (ownerContainer == null)
        {
            ownerContainer = this.gameObject;
        }
    }

    public void RegisterOwnerContainer(GameObject container)
    {
        ownerContainer = container;
    }

    protected virtual void Update()
    {
        // Leaving lockPos set means that when this panel is back on top, the next frame resets all
        // touch state even if a finger is still down.
        if (UIManager.instance.GetTopPanel() != ownerContainer)
        {
            lockPos = true;
            return;
        }
        // Keys fire on every press, independent of touch state: A is previous, D is next.
        if (Input.GetKeyDown(KeyCode.A))
        {
            if (mOnSliderListener != null)
            {
                mOnSliderListener(false);
            }
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            if (mOnSliderListener != null)
            {
                mOnSliderListener(true);
            }
        }

        int t = Input.touchCount;
        // No fingers, or a pending lock, resets everything and re-arms detection for the next
        // touch.
        if (t == 0 || lockPos)
        {
            //lockPos 锁位 (在第2个全屏界面 滑动 第 3个全屏界面限制死后，自动回到第2个界面，导致第二个界面滑动失败，进行位置锁定)
            mouse = Vector2.zero;
            activeT = true;
            beganTouch = false;
            lockPos = false;

            return;
        }
        if (t == 1)
        {
            //one finger touch

            if (activeT)
            {
                
                //get active touch
                Touch tt = Input.GetTouch(0);

                // A finger that was already down when detection re-armed is ignored until a fresh
                // Began phase.
                if (beganTouch == false)
                {
                    //if touch is just started
                    if (tt.phase == TouchPhase.Began)
                    {
                        beganTouch = true;
                    }
                    else
                    {
                        beganTouch = false;
                        return;
                    }

                }

                if (mouse != Vector2.zero)
                {
                    Vector2 nm = tt.position;
                    float ss = Vector2.Dot(mouseUp, (nm - mouse).normalized);
                    //活动中的触摸角度 是否在控制范围内
                    if (ss > -angleValue && ss < angleValue)
                    {
                        // Finger moved left by at least length: reports next.
                        if (mouse.x - nm.x >= length)
                        {
                            //向左滑动，下一个
                            if (mOnSliderListener != null)
                            {
                                mOnSliderListener(true);
                            }
                            // Disarms so one swipe fires once; two or more fingers leave state
                            // untouched.
                            activeT = false;
                            return;
                        }
                        else if (nm.x - mouse.x >= length)
                        {
                            //向右滑动，上一个
                            if (mOnSliderListener != null)
                            {
                                mOnSliderListener(false);
                            }
                            activeT = false;
                        }
                    }
                }
                else
                {
                    mouse = tt.position;
                }
            }
        }
    }
}
