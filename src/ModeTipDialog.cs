/*
 * Pops up a short tip bubble beside one of several feature buttons. Awake fills the free
 * save-partner badge, rolls whether to show a tip, picks a feature index (pushID) and hides the
 * object. ShowModeTipDialog later reactivates it, shows the text and spins the chosen button.
 * pushID indexes both FunctionObjects and dialogItems, so both arrays must cover every value
 * picked.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using ValbeVo.FF;
using System.Collections.Generic;
using System;

public class ModeTipDialog : MonoBehaviour {
    public static ModeTipDialog instance;

    public CanvasGroup canvas;
    public Text DialogText;
    public float ShowProbility;
    public float ScaleDuration;
    public float FadeTextDuration;
    public float FadeOutDuration;
    public float CloseDelay;
    public ModeTipDialogItem[] dialogItems;


    public int pushID=-1;
    [Space]
    public Text SavePartnerFreeTimesText;
    public RectTransform [] FunctionObjects;
    private Tweener tween;
    void Awake () {
        
        instance = this;

        

        int savepartner = freeSavePartnerTimes();

        if (savepartner<=0)
        {
            SavePartnerFreeTimesText.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            SavePartnerFreeTimesText.text = savepartner.ToString();
        }

        // Random.Range(0, 100) yields 0 to 99. With ShowProbility 30, a roll of 45 returns here,
        // before any pushID is chosen and without hiding the object.
        if (UnityEngine.Random.Range(0, 100) > ShowProbility)
            return;


        // A free lottery chance wins over free save-partner attempts. With neither, pushID stays
        // -1 and falls through to the random pick below.
        pushID = -1;
        if (isHaveLotteryFree())
        {
            pushID =2;
        }
        else if (freeSavePartnerTimes() > 0)
        {
            pushID = 3;
        }
        else
        {
                if (isMissionCompleteOnShop())
                {
                }
                else
                {
                    if (isHaveStarReward())
                    {
                    }
                }
        }

        if (pushID == -1)
        {
            // Random.Range(0, 2) returns 0 or 1, so 3 and 1 are equally likely.
            pushID = UnityEngine.Random.Range(0, 2) == 0?3:1;
        }

        this.gameObject.SetActive(false);
    }

    public void show()
    {
        if (pushID==-1 || LevelStepManager.instance.HideTipDialog())
            return;


        ShowDialog(pushID);
        // Spins the chosen button one full turn around Y every 1.5 seconds, forever, starting from
        // zero rotation after a one-second delay. After each turn, pauseAni holds it for two
        // seconds. The active check is needed because a coroutine cannot start on an inactive
        // object.
        tween = FunctionObjects[pushID].transform.DORotate(Vector3.up * 360, 1.5f, RotateMode.FastBeyond360).SetLoops(-1).OnStepComplete(()=> {

            if (this.gameObject.activeInHierarchy)
            {
                StartCoroutine(pauseAni());
            }
        }).SetDelay(1).ChangeStartValue(Vector3.zero);
        
    }

    public static void ShowModeTipDialog()
    {
        if (instance == null)
            return;

        instance.gameObject.SetActive(true);
        instance.show();
    }

    IEnumerator pauseAni()
    {
        tween.Pause();
        yield return new WaitForSeconds(2);
        tween.Play();
    }
   
    void ShowDialog(int i)
    {
        // Hides the bubble by zeroing canvas alpha when there is no pick, when the target button
        // is inactive, or when level steps suppress tips.
        if (i == -1 || !FunctionObjects[i].gameObject.activeInHierarchy || LevelStepManager.instance.HideTipDialog())
        {
            canvas.alpha = 0;
            return;
        }

        ModeTipDialogItem item =  dialogItems[i];

        DialogText.text = item.text;
        transform.localPosition = item.pos.transform.localPosition+ new Vector3(54.4f,53.6f,0);
        // Scales the bubble in with an overshoot and then fades the text in. WaitClose fades the
        // whole canvas out after CloseDelay.
        transform.DOScale(1, ScaleDuration).SetEase(Ease.OutBack).OnComplete(()=> {

            DialogText.DOFade(1, FadeTextDuration).SetEase(Ease.Linear);
        }) ;

        MusicManager.instance.PlayButtonClick();
        StartCoroutine(WaitClose());
    }

    IEnumerator WaitClose()
    {
        yield return new WaitForSeconds(CloseDelay);
        canvas.DOFade(0, FadeOutDuration).SetEase(Ease.Linear);
    }

    public bool isHaveLotteryFree()
    {
        return Activity_LotteryManager.isHaveFreeLotteryChance();
    }

    public int freeSavePartnerTimes()
    {
        // Attempts count only once the GameLevel item reaches 5. A VIP who has not used today's
        // free attempt gets one more, so 2 left becomes 3.
        if (ItemManager.instance.GetItem(ItemIDCustom.GameLevel).Count >= 5)
            return SavePartnerModeManager.LeftChallengeTime+(VIPManager.HasVip() ? (VIPManager.isTodayUsedFreeSavePartner() ? 0 : 1):0);
        return 0;
    }


    public bool isHaveStarReward()
    {
        bool isHave = false;

        int id = LevelChooseUI.instance.currentChapter;

        int currentStep = ModelLevelChapter.instance.getChapterStarCount(id);

        chapterRewardMessage[] messages = ModelLevelChapter.instance.getChapterAttribute(id).messages;
        for (int i = 0; i < messages.Length; i++)
        {
            // A reward tier counts when its star threshold is met and it is still unclaimed. For
            // example, 12 stars against thresholds 10 and 20 qualifies only the first tier.
            if (messages[i].starCount <= currentStep)
            {
                if (!ModelLevelChapter.instance.isStarRewardGet(id, i))
                {
                    isHave = true;
                    break;
                }
            }
        }
        return isHave;
    }

    public bool isMissionCompleteOnShop()
    {
        int[] missions = ShopModeManger.instance.getCurShopMissions();

        for (int i = 0; i < missions.Length; i++)
        {
            bool isComplete = true;

            ShopMission mission = ShopMissionManager.getShopMission(missions[i]);

            List<Item> collectItems = mission.CollectItemList;

            // A mission is complete when the player holds at least the required count of every
            // collect item. The first complete mission returns true.
            for (int j = 0; j < collectItems.Count; j++)
            {
                if (collectItems[j].Count > ItemManager.instance.GetItem(collectItems[j].itemId).Count)
                {
                    isComplete = false;
                    break;
                }
            }
            if (isComplete)
            {
                return true;
            }
        }
        return false;
    }
}
