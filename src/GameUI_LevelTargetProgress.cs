/*
 * Shows how far a score has progressed toward three star thresholds, only for level types 1, 2 and
 * 14. Init reads the thresholds and picks a mode. If the third threshold is at least the first,
 * stars are earned as the score rises: bars start empty, stars are hidden and the count is 0.
 * Otherwise stars are lost as the value climbs past each threshold: bars start full, stars are
 * shown and the count is 3. RefreshPoint updates the score text, lets getNextStar or lostNextStar
 * move the prePoint/NextPoint window by one threshold, and then refreshStarProgress fills the bar
 * for the current segment. startGetCollectionAni is separate: it flies a collected item icon from
 * a world position into the level target icon.
 */
using UnityEngine;
using UnityEngine.UI;
using ValbeVo.FF;
using DG.Tweening;

public class GameUI_LevelTargetProgress : MonoBehaviour
{
    public Image[] GressForProgress;
    public float MoveDownDuration = 1.0f;
    public float fadeDuration = 0.5f;
    public float InitScale = 1f;
    public float MaxScale = 2f;
    public float EndScale = 1f;
    public Image[] StarIamges;
    public Image[] GrayStarImages;
    public Text[] StarLevelCountTexts;
    public Image LevelTarget;
    public bool IsShowInGame = true;
    //======星级显示位置及动效位置
    public float MoveUpDuration;
    public Vector3 MoveUpVec;
    public Ease MoveUpCurve;
    public float StayDelay;

    public GameObject CollectionImagePrefab ;
    public bool isShowPoint = false;

    /// <summary>
    /// Holds three thresholds; it stays null until Init runs for a supported level type, and while
    /// null RefreshPoint does nothing.
    /// </summary>
    int[] starConditions;
    bool direction;
    string unit;
    int curStarNum;
    /// <summary>
    /// prePoint and NextPoint bound the segment whose bar is currently filling; each threshold
    /// crossed shifts this window by one step.
    /// </summary>
    float prePoint;
    float NextPoint;
    float LimitTime;
    float p;
    public void Init(ModelLevelMessage levelMessage)
    {
        if (levelMessage.levelType == 1
            || levelMessage.levelType == 2 
            || levelMessage.levelType == 14)
        {
            this.unit = levelMessage.Unit;
            this.gameObject.SetActive(true);
            transform.gameObject.transform.DOLocalRotate(Vector3.right * 90, 0.5f).From();
            starConditions = levelMessage.getStarCondition();

            ImageUtil.SetSprite(LevelTarget, levelMessage.iconSpriteName);
            // For example, [100,200,300] earns stars as the score rises, while [30,45,60] compared
            // as 60 >= 30 also rises; only thresholds such as [60,45,30] select losing mode.
            direction = (starConditions[2] >= starConditions[0]);
            int isGray = direction ? 0 : 1;
            foreach (var item in GressForProgress)
            {
                item.fillAmount = isGray;
            }
            foreach (var item in StarIamges)
            {
                item.gameObject.SetActive(!direction);
            }

            curStarNum = direction ? 0 : 3;

            if (direction)
            {
                NextPoint = starConditions[0];
                prePoint = 0;
                for (int i = 1; i < 4; i++)
                {
                    // Text slot 0 is kept for the live score, so thresholds 0 to 2 go into slots 1
                    // to 3 with the unit appended.
                    StarLevelCountTexts[i].text = starConditions[i - 1].ToString() + unit;
                }
                
            }
            else
            {
                // Losing mode starts watching the lowest threshold. When the last star is gone,
                // the window's upper end becomes the level time limit.
                NextPoint = starConditions[2];
                prePoint = 0;
                LimitTime = levelMessage.getLimitTime();
                for (int i = 1; i < 4; i++)
                {
                    StarLevelCountTexts[i].text = starConditions[i - 1].ToString() + unit;
                }
            }
        }
    }

    //刷新
    public void RefreshPoint(float point)
    {
        if (starConditions == null)
            return;
        p = point;
        // The score text updates even while the object is inactive, but the star logic below only
        // runs when it is visible.
        StarLevelCountTexts[0].text = ((int)p).ToString() + unit;

        if (gameObject.activeInHierarchy == false)
            return;

        if (direction)
        {
            if (curStarNum >= 3)
                return;
            // Only one threshold is crossed per call; a score that jumps past several thresholds
            // catches up over the following calls with the same value.
            if (point >= NextPoint)
            {
                getNextStar();
                refreshStarProgress(point, direction);
            }
            else
            {
                refreshStarProgress(point, direction);
            }
        }
        else
        {
            // In losing mode, values below the lowest threshold leave the bars untouched.
            if (point < starConditions[2])
                return;
            if (point > NextPoint)
            {
                lostNextStar();
                refreshStarProgress(point, direction);
            }
            else
            {
                refreshStarProgress(point, direction);
            }
        }
    }


    void refreshStarProgress(float point, bool direction)
    {
        // Rising example with [100,200,300]: a score of 150 earns star 0 and moves the window to
        // 100..200, so bar 1 fills to (150-100)/100 = 0.5. Losing example with [60,45,30]: a value
        // of 35 loses star 2 and moves the window to 30..45, giving 1/3, which is inverted to 2/3
        // on bar 2.
        point = (point - prePoint) / (NextPoint - prePoint);
        if (!direction)
        {
            point = 1 - point;
        }
        // Bars only exist for indices 0 to 2, so once all three stars are held there is no partial
        // bar to fill; bars below the count are forced full.
        if (curStarNum < 3)
        {
            GressForProgress[curStarNum].fillAmount = Mathf.Clamp(point, 0, 1);
        }
        for (int i = 0; i < curStarNum; i++)
        {
            GressForProgress[i].fillAmount = 1;
        }
    }

    void lostNextStar()
    {
        if (curStarNum <= 0)
            return;
        curStarNum--;
        playLostStar(curStarNum);
        if (curStarNum == 0)
        {
            prePoint = NextPoint;
            NextPoint = LimitTime;
        }
        else
        {
            prePoint = NextPoint;
            NextPoint = starConditions[curStarNum - 1];
        }
    }


    void getNextStar()
    {
        if (curStarNum >= 3)
            return;
        playGetStar(curStarNum);
        curStarNum++;
        // After the third star, the window is left as it is because RefreshPoint stops processing
        // at three stars.
        if (curStarNum == 3)
            return;
        prePoint = NextPoint;
        NextPoint = starConditions[curStarNum];
    }

    //获得星级可以播放动画
    void playGetStar(int curStarNum)
    {
        StarIamges[curStarNum].gameObject.SetActive(true);
        StarIamges[curStarNum].transform.localScale = Vector3.zero;
        StarIamges[curStarNum].transform.DOScale(1, 0.5f).SetEase(Ease.OutBack);
    }

    //失去星级可以播放动画
    void playLostStar(int curStarNum)
    {
        // The lambda captures the parameter, so the star that faded out is the one that gets
        // deactivated even if the count changes before the fade ends.
        StarIamges[curStarNum].GetComponent<Image>().DOFade(0, 0.5f).OnComplete(() => {
            StarIamges[curStarNum].gameObject.SetActive(false);
        });
    }


    //当收集到爆炸道具，调用此函数
    public void startGetCollectionAni(string item, Vector3 pos)
    {
        //显示UI
        Transform AniTrans = Instantiate(CollectionImagePrefab).transform;
        // The icon is parented under the level target without keeping its world position, then
        // placed at the screen-mapped world point of the pickup.
        AniTrans.SetParent(this.LevelTarget.transform, false);
        AniTrans.localScale = InitScale * Vector3.one;
        AniTrans.position = FFGameHelper.WorldToCameraWorldPos(UIHelpGetCanvas.GetCanvas().worldCamera, pos);
        var image = AniTrans.GetComponent<Image>();
        ImageUtil.SetSprite(image, item);
        // First the icon scales to MaxScale while rising by MoveUpVec relative to its start over
        // MoveUpDuration. After StayDelay it flies to the level target and shrinks to EndScale
        // over MoveDownDuration, then fades for fadeDuration and destroys itself.
        DG.Tweening.DOTween.Sequence()
            .Append(AniTrans.DOScale(MaxScale,MoveUpDuration).SetEase(MoveUpCurve))
            //先变大的时候向上移动
            .Insert(0, AniTrans.DOLocalMove(MoveUpVec, MoveUpDuration).SetRelative(true))
            .Append(
                DG.Tweening.DOTween.Sequence()
                .Append(
                    AniTrans.DOMove(this.LevelTarget.transform.position, MoveDownDuration)
                    .OnComplete(() => {
                        image.DOFade(0, fadeDuration).OnComplete(() => { GameObject.Destroy(AniTrans.gameObject); });
                    })
                    .SetDelay(StayDelay)
                 )
                .Insert(0, AniTrans.DOScale(EndScale,MoveDownDuration).SetDelay(StayDelay))
             );



    }

    void OnGUI()
    {
        if (isShowPoint)
        {
            // Debug readout of the last score passed to RefreshPoint, shown only when isShowPoint
            // is enabled.
            GUILayout.Label(new GUIContent("关卡星级得分==>" + p));
        }
    }




}
