/*
 * Displays a running hit-combo counter. Each showNextComb call adds to the total or restarts it,
 * depending on the time since the previous call. It then puts the panel at its entry position,
 * shakes its scale and writes prefix plus total. A coroutine later slides the panel to the exit
 * position and hides it. Each new call cancels that coroutine first, so the stay time restarts
 * from the latest hit.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;


public class CombEffect : MonoBehaviour
{
    public Text combText;
    public RectTransform CombRoot;
    public float intervalTime;
    public string prefix;
    public float combStayTime;

    public Vector3[] AnchPos;//0:入场位置,1:离场位置

    private int curCombCount=0;
    private DateTime lastCombTime;


    [DortanorInspectorButton("测试Comb","Test_showNextComb")]
    public bool TestComb;


    //位置动画相关
    public float PScaleDuration;
    public float PScaleStrength;
    public Ease PscaleEase;

    public float PPosDuration;
    public Ease PPosEase;

    //当前使用的位置动画引用
    Tweener moveTween;

    public void Awake()
    {
        lastCombTime = System.DateTime.Now;
        CombRoot.gameObject.SetActive(false);
    }

    [ContextMenu("下个Comb")]
    public int showNextComb(int count=1)
    {
        StopAllCoroutines();
        // With intervalTime 2 and count 3, calls at 0 s and 1.5 s give 3 then 6; a call at 4 s
        // restarts at 3.
        if ((System.DateTime.Now - lastCombTime).TotalSeconds <= intervalTime)
        {
            curCombCount+=count;
        }
        else {

            curCombCount=count;
        }

        lastCombTime = System.DateTime.Now;

        showComb(curCombCount);
        return curCombCount;
    }

    public void Test_showNextComb()
    {
        showNextComb();
    }

    void showComb(int curCombCount)
    {
        CombRoot.gameObject.SetActive(true);
        if (moveTween != null && moveTween.IsPlaying())
        {
            // Finishing an exit slide at once keeps it from moving the panel after the reset to
            // AnchPos[0] below.
            moveTween.Complete();
        }
        CombRoot.anchoredPosition = AnchPos[0];
        CombRoot.DOShakeScale(PScaleDuration, PScaleStrength).SetEase(PscaleEase).OnComplete(() =>
        {

            CombRoot.DOScale(1, .2f);
        }
        );
        combText.text = prefix + curCombCount;
        StartCoroutine(HideComb());
    }

    IEnumerator HideComb()
    {
        yield return new WaitForSeconds(combStayTime);
        moveTween = CombRoot.DOAnchorPos(AnchPos[1], PPosDuration).SetEase(PPosEase);

        yield return new WaitForSeconds(PPosDuration);
        CombRoot.gameObject.SetActive(false);


    }





}
