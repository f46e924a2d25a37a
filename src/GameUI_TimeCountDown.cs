/*
 * Displays a timed debuff as a countdown text and a bar for the debuff amount. ActiveCountTime
 * starts it: a warning flash runs first, then the intro sequence. With iconType 1 the bar shows
 * the debuff rising; with any other iconType it shows MaxValue minus the debuff. For the player,
 * pickUpDecDebuffCount adds to a pending reduction, flashes a preview range on the bar and flies
 * an icon from the pickup point to the bar fill. RefreshLeftTimeAndDebuff then drains the pending
 * amount at DecSpeed per second, but only once no flash is running, and rebuilds the bar value
 * from it. For a non-player, an icon appears and wobbles whenever the reported debuff drops
 * between calls.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ValbeVo.FF;

public class GameUI_TimeCountDown : MonoBehaviour
{
    public Canvas canvas;

    public ProgressBar LeftTimeProgress;
    [HowinInspectorLabel("Buff减少速度")]
    public float DecSpeed = 20;
    /// <summary>
    /// This reduction has not yet been subtracted from the debuff value passed in. It is folded
    /// into the displayed bar so the bar eases toward the new value instead of jumping.
    /// </summary>
    float _ToDecDebuffCount = 0;
    /// <summary>
    /// 正在执行动画=>此时Bar的值无法改变
    /// </summary>
    int isShowNextValue = 0;
    public Text LeftTimeText;
    [HowinInspectorLabel("闪烁持续时间")]
    public float TweenColorDuration;
    [Space]
    public GameUI_Warning Warning;
    [Space]
    public Image ToAddTimeImage;
    [HowinInspectorLabel("闪烁叠加的颜色")]
    public Color ToAddTimeImageTweenColor;
    [HowinInspectorLabel("闪烁动画")]
    public AnimationCurve ToAddTimeImageAni;
    bool isProgressIncrease;
    bool isPlayer;
    [Space]
    public GameObject MainArea;
    public RectTransform IconArea;
    public RectTransform ProgressArea;
    public RectTransform LeftTimeArea;

    DG.Tweening.Sequence seq;
    DG.Tweening.Tweener tween;
    float curValue;

    bool isRemove;

    [Space]
    public Image DamageSourceIcon;
    public UnityEngine.Sprite[] DamageSourceIconSprite;
    public Image DamageProgressIcon;
    public UnityEngine.Sprite[] DamageProgressIconSprite;
    public Image DecDebuffIcon;
    public UnityEngine.Sprite[] DecDebuffIconSprite;

    //从开始出现到显示解毒Icon 跳跃的时间
    bool isIconMoving = false;
    float preDebuffValue = 0;
    [HowinInspectorLabel("解毒Icon 移动时间")]
    public float DecIconMovingTime = 1;
    float passedMovingTime;
    Vector3 InitPos;

    private void StartAni()
    {
        // Clearing NextValue hides any leftover preview range before the intro plays.
        LeftTimeProgress.NextValue = 0;
        Warning.ShowWarning(()=>{
            MainArea.SetActive(true);
            IconArea.localScale = Vector3.zero;
                seq = DOTween.Sequence();
                // The sequence is kept after it finishes. It pops the icon area in elastically,
                // grows the bar width from zero, then swings the time area from 90 degrees on X
                // down to flat.
                seq
                .SetAutoKill(false)
                .Append(IconArea.DOScale(1, 0.5f).SetEase(Ease.OutElastic))
                .Append(DOTween.To(()=> ProgressArea.sizeDelta, x => ProgressArea.sizeDelta = x, new Vector2(0, ProgressArea.sizeDelta.y), 0.3f)
                    .SetEase(Ease.Linear)
                    .From())
                .Append(LeftTimeArea.DORotate(Vector3.zero, 2).SetEase(Ease.OutElastic).ChangeStartValue(Vector3.right * 90));


        });
    }

    //玩家
    public void ActiveCountTime(int npcType, int iconType, float timeCurrVal, float debuffCurrVal, float debuffTotalVal)
    {
        this.gameObject.SetActive(true);
        StartAni();
        refreshTime(timeCurrVal);
        Init(iconType, npcType, debuffCurrVal, debuffTotalVal);
    }

    void Init(int iconType, int npcType, float currDebuff, float debuffTotalVal)
    {
        // iconType also indexes the three sprite arrays, so it must be a valid index into each of
        // them.
        isProgressIncrease = (iconType == 1);
        isPlayer = (npcType == 1);
        LeftTimeProgress.MaxValue = debuffTotalVal;

        LeftTimeProgress.CurrentValue = currDebuff;


        _ToDecDebuffCount = 0;

        if (isProgressIncrease)
        {
            // Drawing the preview fill last places it on top of the current fill in rising mode;
            // in falling mode the current fill is drawn over the preview instead.
            LeftTimeProgress.Fill_Next.SetAsLastSibling();

        }
        else
        {
            LeftTimeProgress.Fill_Current.SetAsLastSibling();
            LeftTimeProgress.NextValue_min = 0;
        }


        DecDebuffIcon.transform.SetAsLastSibling();

        DamageSourceIcon.sprite = DamageSourceIconSprite[iconType];
        DamageProgressIcon.sprite = DamageProgressIconSprite[iconType];
        DecDebuffIcon.sprite = DecDebuffIconSprite[iconType];
        preDebuffValue = 0;
        DecDebuffIcon.gameObject.SetActive(false);
    }


    public void pickUpDecDebuffCount(float DecCount,Vector3 startPos)
    {
        // Only the player's pickups reduce the debuff or show the flying icon.
        if (!isPlayer) return;

        _ToDecDebuffCount += DecCount;
        ShowDecedCount(DecCount);
        ShowRemoveIcon(startPos);
    }

    void ShowDecedCount(float DecCount)
    {
        isShowNextValue++;
        // Completing with callbacks runs OnComplete, which decrements the counter and clears the
        // preview before the new flash starts.
        if (tween != null && DG.Tweening.TweenExtensions.IsPlaying(tween))
        {
            tween.Complete(true);
        }
        if (isProgressIncrease)
        {
            // Rising example: current 60 and pending 10 preview the range 50..60. If the pending
            // amount would drop below zero, it is capped to the current value.
            LeftTimeProgress.NextValue = LeftTimeProgress.CurrentValue;
            LeftTimeProgress.NextValue_min = (LeftTimeProgress.CurrentValue - _ToDecDebuffCount);

            ToAddTimeImage.color = Color.white;
            tween = ToAddTimeImage
                .DOColor(ToAddTimeImageTweenColor, TweenColorDuration)
                .SetEase(ToAddTimeImageAni)
                .OnComplete(() => {
                    isShowNextValue--;
                    LeftTimeProgress.NextValue = 0;
                    LeftTimeProgress.NextValue_min = 0;
                });

            if (LeftTimeProgress.NextValue_min <= 0)
            {
                //保证数字正常减少
                _ToDecDebuffCount = LeftTimeProgress.CurrentValue;
            }
        }
        else {
            // Falling example: current 40 and pending 10 preview up to 50 on a bar with a maximum
            // of 100. A preview at or above the maximum caps the pending amount at MaxValue minus
            // current.
            LeftTimeProgress.NextValue = LeftTimeProgress.CurrentValue + _ToDecDebuffCount;
            ToAddTimeImage.color = Color.white;
            tween = ToAddTimeImage
                .DOColor(ToAddTimeImageTweenColor, TweenColorDuration)
                .SetEase(ToAddTimeImageAni)
                .OnComplete(() => {
                    isShowNextValue--;
                    LeftTimeProgress.NextValue = 0;
                });

            if (LeftTimeProgress.NextValue >= LeftTimeProgress.MaxValue)
            {
                _ToDecDebuffCount = LeftTimeProgress.MaxValue - LeftTimeProgress.CurrentValue;
            }
        }

    }

    public void RefreshDecProgress()
    {
        // While a flash runs, the preview range follows the current value so it stays aligned as
        // the bar changes.
        if (isShowNextValue <= 0)
        {
            return;
        }
        else if (isProgressIncrease)
        {
            LeftTimeProgress.NextValue = LeftTimeProgress.CurrentValue;
            LeftTimeProgress.NextValue_min = (LeftTimeProgress.CurrentValue - _ToDecDebuffCount);

        }
        else
        {
            LeftTimeProgress.NextValue = LeftTimeProgress.CurrentValue + _ToDecDebuffCount;
        }
    }

    public void RefreshLeftTimeAndDebuff(float timeCurrVal, float debuffCurrVal,bool isRemove)
    {
        refreshTime(timeCurrVal);

        
        if (isShowNextValue <= 0 && _ToDecDebuffCount > 0)
        {
            // For example, with DecSpeed 20 and a 0.05 second frame, each call drains 1 from the
            // pending amount, never dropping below zero.
            _ToDecDebuffCount -= Time.deltaTime * DecSpeed;
            _ToDecDebuffCount = Mathf.Max(_ToDecDebuffCount, 0);
        }

        if (isProgressIncrease)
        {
            // Rising example: a debuff of 30 plus 10 pending shows 40. Falling example: a maximum
            // of 100 minus 30 minus 10 shows 60. Either result is capped at MaxValue.
            curValue = debuffCurrVal + _ToDecDebuffCount;

        }
        else
        {
            curValue = LeftTimeProgress.MaxValue - debuffCurrVal - _ToDecDebuffCount;
        }

        LeftTimeProgress.CurrentValue = Mathf.Min(curValue, LeftTimeProgress.MaxValue);

        isShowRemoveIcon(debuffCurrVal);


    }



    void refreshTime(float timeCurrVal)
    {
        // The fractional part of the seconds is dropped before formatting.
        LeftTimeText.text = FFGameHelper.secIntToMinuteStr((int)timeCurrVal);
    }


	public void onDebuffEnd(bool isSuccess)
	{
        MainArea.SetActive(false);
        this.gameObject.SetActive(false);
        
	}




    /// <summary>
    /// For the player, the icon hides once the pending amount is fully drained. For others, it
    /// shows while the debuff dropped since the previous call; preDebuffValue starts at 0 in Init,
    /// so the first positive value never counts as a drop.
    /// </summary>
    void isShowRemoveIcon(float curDebuffValue)
    {
        if (isPlayer)
        {
            if (_ToDecDebuffCount <= 0)
            {
                DecDebuffIcon.gameObject.SetActive(false);
                isRemove = false;
            }
        }
        else
        {
            isRemove = (curDebuffValue - preDebuffValue < 0);
            preDebuffValue = curDebuffValue;
            if (DecDebuffIcon.gameObject.activeInHierarchy != isRemove)
            {
                DecDebuffIcon.gameObject.SetActive(isRemove);
                if (isRemove)
                {
                    startRotate();
                }
            }
        }


    }

    void ShowRemoveIcon(Vector3 pos)
    {
        // An icon that is already flying or wobbling is not restarted by a new pickup.
        if (DecDebuffIcon.gameObject.activeInHierarchy)
            return;
        DecDebuffIcon.gameObject.SetActive(true);
        DecDebuffIcon.transform.localScale = Vector3.one;
        DecDebuffIcon.transform.localRotation = Quaternion.identity;

        isIconMoving = true;

        InitPos = FFGameHelper.WorldToCameraUIPoint(pos, canvas.transform as RectTransform);
        passedMovingTime = 0;
    }

    void startRotate()
    {
        isRemove = true;
        // Any earlier rotation on the icon is killed before a new endless yoyo between 0 and 30
        // degrees on Z starts, so rotation loops never stack.
        DecDebuffIcon.transform.DOKill();
        DecDebuffIcon.transform.DORotate(Vector3.forward * 30, 0.5f).ChangeStartValue(Vector3.zero, -1).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }
    
    public void Update()
    {
        if (isIconMoving)
        {
            RefreshDecProgress();
            passedMovingTime += Time.deltaTime;
            // Clamping makes the elapsed time land exactly on DecIconMovingTime, so the equality
            // test below ends the flight; with a 1 second move, 0.5 seconds puts the icon halfway.
            passedMovingTime = Mathf.Min(passedMovingTime, DecIconMovingTime);
            DecDebuffIcon.transform.position = Vector3.Lerp(InitPos, LeftTimeProgress.Fill_Current.position, passedMovingTime / DecIconMovingTime);
            if (passedMovingTime == DecIconMovingTime)
            {
                isIconMoving = false;
                startRotate();
            }
        }
        else if (isRemove)
        {
            // After its flight ends, the icon stays pinned to the current fill while it wobbles.
            if (DecDebuffIcon != null)
                DecDebuffIcon.transform.position = LeftTimeProgress.Fill_Current.position;
        }
    }

}
