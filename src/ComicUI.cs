using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 开场漫画，第一次点开始游戏时播放一次。每页是一段Spine动画（SkeletonAniTest），
/// 一页播完（Complete）显示下一页，最后一页播完或点跳过就进选人界面
/// </summary>
public class ComicUI : IptvPanel
{
    private const string KEY_SHOWED = "comic_showed";

    public GameObject[] pages;
    public Button SkipButton;

    private int curPage;

    /// <summary>
    /// 没看过漫画时打开漫画界面并返回true，看过了返回false
    /// </summary>
    public static bool tryShowComic()
    {
        if (PlayerUtils.GetInt(KEY_SHOWED, 0) > 0)
        {
            return false;
        }
        PlayerUtils.Save(KEY_SHOWED, 1);
        UIManager.instance.ShowPanel(UIPanelNames.ComicUI);
        return true;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        if (SkipButton != null)
        {
            SkipButton.onClick.AddListener(OnSkipButtonClicked);
        }
        ShowPage(0);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        if (SkipButton != null)
        {
            SkipButton.onClick.RemoveListener(OnSkipButtonClicked);
        }
    }

    /// <summary>
    /// 第index页的动画播完
    /// </summary>
    public void Complete(int index)
    {
        if (index != curPage)
        {
            return;
        }
        if (pages == null || index + 1 >= pages.Length)
        {
            Finish();
        }
        else
        {
            ShowPage(index + 1);
        }
    }

    private void ShowPage(int index)
    {
        curPage = index;
        if (pages == null)
        {
            return;
        }
        for (int i = 0; i < pages.Length; i++)
        {
            if (pages[i] != null)
            {
                pages[i].SetActive(i == index);
            }
        }
    }

    private void OnSkipButtonClicked()
    {
        Finish();
    }

    private void Finish()
    {
        UIManager.instance.HidePanel(UIPanelNames.ComicUI, true);
        UIManager.instance.ShowPanel(UIPanelNames.RoleUI);
        UIManager.instance.HidePanel(UIPanelNames.MainUI, true);
    }

    void OnClose()
    {
        Finish();
    }
}
