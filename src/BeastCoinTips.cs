/*
 * Shows a floating "+num" label that rises and fades in, waits, then rises further and fades out.
 * DOTween drives each phase, and OnMoveEnd runs after each move, using isDisappear to tell the
 * first phase from the second. Available is false from Show until the fade-out move finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BeastCoinTips : MonoBehaviour
{

    #region PublicVars
    public Text NumLabel;
    [HowinInspectorLabel("提示起始位置")]
    public Vector3 FromPos = Vector3.zero;
    [HowinInspectorLabel("每次上移位置")]
    public Vector3 movePos;
    [HowinInspectorLabel("停留时间")]
    public float StayTime;
    [HideInInspector]
    public bool Available = true;
    #endregion

    #region PrivateVars
    private Color fromColor;
    private Color toColor;
    private bool isDisappear = false;
    private float moveTime = 0.5f;
    #endregion

    #region UnityMethods

    public void Show(int num)
    { 
        Available = false;
        isDisappear = false;
        NumLabel.text = "+" + num;
        // Keeps the label's current RGB and varies only alpha, so the colour set on the Text is
        // preserved.
        fromColor = new Color(NumLabel.color.r, NumLabel.color.g, NumLabel.color.b, 0);
        toColor = new Color(NumLabel.color.r, NumLabel.color.g, NumLabel.color.b, 1);
        NumLabel.color = fromColor;
        NumLabel.DOColor(toColor, moveTime).SetDelay(0f);
        NumLabel.transform.localPosition = FromPos;
        // Only the move tween calls OnMoveEnd. The colour tween runs in parallel over the same
        // moveTime.
        NumLabel.transform.DOLocalMove(FromPos + movePos,moveTime).SetDelay(0f).OnStepComplete(OnMoveEnd);
    }

    void OnMoveEnd()
    {
        // The first call starts the second phase after StayTime. The second call, from that
        // phase's move, marks the tip reusable.
        if (!isDisappear)
        {
            isDisappear = true;
            NumLabel.DOColor(fromColor, moveTime).SetDelay(StayTime);
            // Rises a further movePos, ending at FromPos + 2 * movePos.
            NumLabel.transform.DOLocalMove(FromPos + movePos * 2, moveTime).SetDelay(StayTime).OnStepComplete(OnMoveEnd);
        }
        else
        {
            Available = true;
        }
    }


    #endregion

}
