using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 飘字提示（UIManager.ShowAlertTip从池里取）。等delayTime后显示，time内从fromPos移到toPos，
/// 停留后通知一次（isHalf为true，不再算显示中），再用time移到endPos后隐藏并通知一次（isHalf为false，可以重用）
/// </summary>
public class UIAlertItem : MonoBehaviour
{
    /// <summary>
    /// 在toPos停留的时间
    /// </summary>
    public float stayTime = 1f;

    private Text mText;

    public void showTip(string tip, float delayTime, float time, Vector3 fromPos, Vector3 toPos, Vector3 endPos, OnAlertTipFinish onFinish)
    {
        if (mText == null)
        {
            mText = GetComponentInChildren<Text>(true);
        }
        if (mText != null)
        {
            mText.text = tip;
        }
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
        transform.localPosition = fromPos;
        StopAllCoroutines();
        StartCoroutine(PlayTip(delayTime, time, fromPos, toPos, endPos, onFinish));
    }

    private IEnumerator PlayTip(float delayTime, float time, Vector3 fromPos, Vector3 toPos, Vector3 endPos, OnAlertTipFinish onFinish)
    {
        if (delayTime > 0f)
        {
            yield return new WaitForSeconds(delayTime);
        }
        yield return StartCoroutine(Move(fromPos, toPos, time));
        yield return new WaitForSeconds(stayTime);
        if (onFinish != null)
        {
            onFinish(this, true);
        }
        yield return StartCoroutine(Move(toPos, endPos, time));
        gameObject.SetActive(false);
        if (onFinish != null)
        {
            onFinish(this, false);
        }
    }

    private IEnumerator Move(Vector3 from, Vector3 to, float time)
    {
        float passed = 0f;
        while (passed < time)
        {
            passed += Time.deltaTime;
            transform.localPosition = Vector3.Lerp(from, to, Mathf.Clamp01(passed / time));
            yield return null;
        }
        transform.localPosition = to;
    }
}
