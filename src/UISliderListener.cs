/*
 * Turns a horizontal press-and-release on this UI element into a slide event. The press position
 * is stored, and on release OnSlideEvent gets true for a move right and false for a move left.
 */
using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// UI滑动监听
/// </summary>
public class UISliderListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public UISliderHandler OnSlideEvent = new UISliderHandler();

    private Vector2 pos;

    /// <summary>
    /// 鼠标抬起
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerUp(PointerEventData eventData)
    {
        Vector2 end = eventData.position;

        Vector2 delta = end - pos;
        // Moves within 5 pixels either way raise no event. For example, a press at x 100 and a
        // release at x 110 give delta 10 and Invoke(true).
        if (delta.x > 5)
        {
            OnSlideEvent.Invoke(true);
        }
        else if (delta.x < -5)
        {
            OnSlideEvent.Invoke(false);
        }
    }


    /// <summary>
    /// 鼠标按下
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {
        pos = eventData.position;
    }

}
