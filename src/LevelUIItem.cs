/*
 * A level button on the level-choose screen: when enabled it reads shared state from LevelChooseUI
 * and ModelLevelManager to decide whether the level is locked, latest or already passed, shows the
 * boss model, stars and a pulsing marker for levels that can yield highlighted collect items, and
 * reports its star data back to LevelChooseUI. Clicks go through one gate (log, global lock, own
 * lock) before the button's onClick fires and LevelChooseUI is told the level index. Spawned icons
 * and the pulse tween live only while the button is enabled and are torn down in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class LevelUIItem : Button
{
    /// <summary>
    /// Event payload is the clicked level index.
    /// </summary>
    public class LevelChoosedEvent : UnityEvent<int> { }
    public int LevelIndex;
    public GameObject LevelCollectableFlag;
    public Text LevelIndexText;
    public GameObject LatestFlag;
    public GameObject BStartRoot;
    public RectTransform FStarRoot;
    public RectTransform[] Stars;
    public RectTransform LockArea;
    public LevelChoosedEvent onPointerClicked = new LevelChoosedEvent();
    public Transform transBossModelFather;
    private GameObject m_BossModel;

    /// <summary>
    /// Set only in OnEnable's unlocked branch; read by both click paths to reject locked levels.
    /// </summary>
    bool isUnlocked = false;
    int UnlockedMaxLevel = -1;
    Tweener ScaleTween;
    /// <summary>
    /// Icons spawned as siblings of this button; they are not children, so they must be destroyed
    /// by hand in OnDisable.
    /// </summary>
    List<GameObject> CollectItemIconObjs;


    protected override void Awake()
    {
        base.Awake();
        // Created in Awake so the list exists before the first OnEnable adds to it.
        CollectItemIconObjs = new List<GameObject>();
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        // Cached each enable, so a level unlocked while the screen was hidden is picked up the
        // next time the button is shown.
        UnlockedMaxLevel = LevelChooseUI.instance.UnlockedMaxLevel;
        LevelIndexText.text = LevelIndex.ToString();
        ModelLevelMessage ModelLevelMessage = ModelLevelManager.instance.getModelLevelMessage(LevelIndex);
        GameObject bossGoTemp;

        ShowBossModel(ModelLevelMessage.bossModelId);
        // The highlight marker is only touched when the screen has highlighted items; with a null
        // list the flag keeps whatever state it already had.
        if (LevelChooseUI.HightLightCollectItems != null)
        {
            bool LevelHaveHightCollecItems = ModelLevelMessage.isCanGetItem(LevelChooseUI.HightLightCollectItems);
            if (LevelHaveHightCollecItems == true)
            {
                LevelCollectableFlag.SetActive(true);
                // Loops forever in yoyo mode: it scales up to HighLightScaleStrength over one
                // second and back down, until OnDisable rewinds it.
                ScaleTween = LevelCollectableFlag.transform.DOScale(LevelChooseUI.instance.HighLightScaleStrength, 1f).SetLoops(-1, LoopType.Yoyo);
                bossGoTemp = Instantiate(LevelChooseUI.instance.HighLightItemsIconPrefab);
                CollectItemIconObjs.Add(bossGoTemp);
                bossGoTemp.transform.parent = this.transform.parent;
                // Only the first highlighted item's sprite is shown, even if the list holds
                // several.
                ImageUtil.SetSprite(bossGoTemp.GetComponentInChildren<Image>(), ItemManager.instance.GetItem(LevelChooseUI.HightLightCollectItems[0]).spriteName);
                bossGoTemp.transform.localScale = Vector3.one;
                // Placed at this button's local position plus a shared offset; it is parented to
                // the same transform, so the two positions are in the same space.
                bossGoTemp.transform.localPosition = this.transform.localPosition + LevelChooseUI.instance.HighLightedItemIconOffset;
            }
            else
            {
                LevelCollectableFlag.SetActive(false);
            }
        }
        // Only the level right after the highest unlocked one is playable beyond it; e.g. with
        // UnlockedMaxLevel 4, level 5 is the latest playable, levels up to 4 are passed, and
        // levels from 6 up are locked.
        if (LevelIndex > UnlockedMaxLevel + 1)
        {
            LockArea.gameObject.SetActive(true);
            FStarRoot.gameObject.SetActive(false);
            BStartRoot.gameObject.SetActive(false);
            LatestFlag.SetActive(false);
            LevelIndexText.gameObject.SetActive(false);
        }
        else
        {
            isUnlocked = true;
            BStartRoot.SetActive(true);
            FStarRoot.gameObject.SetActive(true);
            LockArea.gameObject.SetActive(false);
            LevelIndexText.gameObject.SetActive(true);
            if (LevelIndex == UnlockedMaxLevel + 1)
            {
                LatestFlag.SetActive(true);
                ImageUtil.SetSprite(LatestFlag.GetComponent<Image>(), "xg_beikeguan2");
                // Only the latest level reports its position, so LevelChooseUI places its
                // latest-level mark on this button.
                LevelChooseUI.instance.ShowLatestMark(ModelLevelMessage, this.transform.position);
            }
            if (LevelIndex < UnlockedMaxLevel + 1)
            {
                //当前级别全部通过在显示问题
                LatestFlag.SetActive(true);
                ImageUtil.SetSprite(LatestFlag.GetComponent<Image>(), "xg_beikekai");
            }
            if (UnlockedMaxLevel == 30)
            {
                ImageUtil.SetSprite(LatestFlag.GetComponent<Image>(), "xg_beikekai");
            }
            setStar(ModelLevelMessage.star, ModelLevelMessage.ToCountInStar);
            // Every unlocked level reports its star data and star position to LevelChooseUI.
            LevelChooseUI.instance.DealChapterStarCount(ModelLevelMessage, FStarRoot.position);
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        foreach (GameObject go in CollectItemIconObjs)
        {
            Destroy(go);
        }
        CollectItemIconObjs.Clear();
        // Rewinding resets the flag's scale to its starting value, so the button does not come
        // back half-scaled on the next enable.
        ScaleTween.Rewind(true);
    }

    /// <summary>
    /// Shows the first StarNum stars and hides the rest; e.g. StarNum 2 with three stars leaves
    /// indices 0 and 1 active.
    /// </summary>
    void setStar(int StarNum, int toCountInStarNum)
    {
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].gameObject.SetActive(StarNum > i);
        }
    }

    /// <summary>
    /// Same gate as OnPointerClick, for callers that trigger the button directly rather than
    /// through the event system.
    /// </summary>
    public void OnClick()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "关卡选择界面", "关卡按钮", LevelIndex.ToString());

        if (LevelStepManager.instance.LockLevelBtn())
            return;

        if (!isUnlocked)
        {
            UIManager.instance.showAlertTip("关卡尚未解锁!");
            return;
        }
        onClick.Invoke();
        if (LevelChooseUI.instance != null)
        {
            LevelChooseUI.instance.OnLevelButtonsClicked(LevelIndex);
        }
    }

    /// <summary>
    /// Replaces Button's own pointer handling without calling base, so onClick fires only after the
    /// lock checks pass.
    /// </summary>
    public override void OnPointerClick(PointerEventData data)
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "关卡选择界面", "关卡按钮", LevelIndex.ToString());

        if (LevelStepManager.instance.LockLevelBtn())
            return;

        if (!isUnlocked)
        {
            UIManager.instance.showAlertTip("关卡尚未解锁!");
            return;
        }
        onClick.Invoke();

        if (LevelChooseUI.instance != null)
        {
            LevelChooseUI.instance.OnLevelButtonsClicked(LevelIndex);
        }
    }

    /// <summary>
    /// Replaces any earlier model, so calling again with a new id leaves a single boss model under
    /// transBossModelFather; a negative id leaves the current model as it is.
    /// </summary>
    public void ShowBossModel(int _bossId)
    {
        if (_bossId < 0)
        {
            return;
        }
        if (LevelChooseUI.instance == null)
        {
            return;
        }

        if (m_BossModel != null)
        {
            GameObject.Destroy(m_BossModel);
        }
        if (LevelChooseUI.instance.objBossPrefabs[_bossId] != null)
        {
            m_BossModel = GameObject.Instantiate(LevelChooseUI.instance.objBossPrefabs[_bossId]);
            m_BossModel.transform.parent = transBossModelFather;
            m_BossModel.transform.localPosition = Vector3.zero;
            m_BossModel.transform.localScale = Vector3.one;
            m_BossModel.transform.localRotation = Quaternion.identity;
            // Moved to the UI layer so it renders with the UI camera.
            GameHelper.SetLayer(m_BossModel, LayerMask.NameToLayer("UI"));
        }
    }
}
