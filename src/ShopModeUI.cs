/*
 * Mission panel: each time it is enabled, every ShopMissionUIItem is shown with the mission id
 * that ShopModeManger holds for that item's Index. When the panel is created, a coroutine plays
 * the '#'-separated dialog lines of mission 0. It shows the first line, waits DialogRetalkDelay,
 * then shows a second line if one exists. The close button hides the panel and opens RoleUI when
 * no RoleUI instance exists.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using DG.Tweening;
using ValbeVo.FF;
public class ShopModeUI : IptvPanel
{
    public Button CloseButton;

    public ShopMissionUIItem[] MissionItems;

    public string[] talkStrings;

    public RectTransform DialogArea;

    public Text DialogText;

    public ShopModeItemAni[] CollectItemAniList;

    public ShopModeRewardAni RewardItemAniList;

    public float DialogAreaScaleDuration;

    public float DialogTextFadeDuration;

    public float DialogRetalkDelay;

    /// <summary>
    /// Static, so it is shared by every listener and outlives any panel; each listener has to
    /// remove itself on disable.
    /// </summary>
    public static UnityEvent OnGetRewardItemsEvent = new UnityEvent();

    public void Awake()
    {
        // Awake runs once per object, so the dialog plays once and does not repeat when the panel
        // is re-enabled.
        StartCoroutine(StartPlayDialog());
    }

    public override void OnEnable()
    {
        base.OnEnable();
        CloseButton.onClick.AddListener(OnCloseButtonClicked);
        // Runs on each enable, so reopening the panel calls ShowMission again and takes the items'
        // shrink-then-grow animation.
        ShowAttribute();
    }

    public override void OnDisable()
    {
        base.OnDisable();
        CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
    }

    private void ShowAttribute()
    {
        for (int i = 0; i < MissionItems.Length; ++i)
        {

            MissionItems[i].ShowMission(ShopModeManger.instance.getShopMission(MissionItems[i].Index));
        }
    }

    public IEnumerator StartPlayDialog()
    {

        // Splits on '#', so "A#B" gives two lines.
        talkStrings = FFGameHelper.StringToStrings(ShopMissionManager.getShopMission(0).DialogStrings,'#');
        playDialog(talkStrings[0]);
        yield return new WaitForSeconds(DialogRetalkDelay);
        if (talkStrings.Length > 1)
        {
            DialogArea.localScale = Vector3.zero;
            playDialog(talkStrings[1]);
        }
        yield break;
    }

    
    void playDialog(string talkStrings)
    {
        DialogText.text = talkStrings;
        DialogArea.localScale = Vector3.zero;
        Color c = DialogText.color;
        // Hides only the text's alpha and keeps its RGB; the OnComplete callback fades back to the
        // saved color c once the bubble has scaled up.
        DialogText.color = new Color(c.r, c.g, c.b, 0);
        Tweener dotApperarToDialogArea = DialogArea.DOScale(1, DialogAreaScaleDuration).SetEase(Ease.OutBack)
            .OnComplete(() =>
            {
                DialogText.DOColor(c, DialogTextFadeDuration);
            });
    }

    public void OnCloseButtonClicked()
    {
        UIManager.instance.HidePanel(UIPanelNames.ShopModeUI,true);
        // RoleUI is opened only when no instance exists.
        if(RoleUI.instance == null)
        {
            UIManager.instance.ShowPanel(UIPanelNames.RoleUI);
        }
    }
    
    void OnClose()
    {
        OnCloseButtonClicked();
    }

    /// <summary>
    /// Editor context-menu helper that adds 100 of each item id from 2201 through 2215.
    /// </summary>
    [ContextMenu("获得所有收集物")]
    public void getCollectItems()
    {
        for(int i=2201;i<2216;++i)
        {
            ItemManager.instance.AddItem(i, 100);
        }
    }
}
