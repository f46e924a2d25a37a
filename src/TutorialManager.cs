using UnityEngine;
using System.Collections;

/// <summary>
/// 跑酷新手引导（游戏场景）：机关触发时 ShowTutorial 提示一个手势，玩家做出这个手势（inputGesture）
/// 或机关结束（hideCurTutorialTip）时提示隐藏。手势和文字提示显示在 TutorialPanel（TutorialUI）上，
/// 喷火龙技能的手指和武器获得的展示在 GameUI 上
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager instance;

    // 手势提示的显示时间（TutorialUI.ShowWithDuration）
    public float gestureShowTime = 2f;

    // 摇晃提示左右切换的间隔
    public float shakeSwitchTime = 0.5f;

    private Gesture curGesture = Gesture.None;

    private Gesture mInputGesture = Gesture.None;

    private bool isTipShowing = false;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    /// <summary>
    /// 玩家最后做出的手势。和正在提示的手势相同时，这一步引导完成，提示隐藏
    /// </summary>
    public Gesture inputGesture
    {
        get { return mInputGesture; }
        set
        {
            mInputGesture = value;
            if (value != Gesture.None && value == curGesture)
                hideCurTutorialTip();
        }
    }

    /// <summary>
    /// 正在提示的手势，没有时为 None
    /// </summary>
    public Gesture curTutorial
    {
        get { return curGesture; }
    }

    /// <summary>
    /// 正在引导点击喷火龙技能（GameUI 的手指）
    /// </summary>
    public bool isDragonGuid
    {
        get { return curGesture == Gesture.DragonGuid; }
    }

    /// <summary>
    /// 提示一个手势，替换正在提示的那个。clickTarget 是点击提示指着的对象
    /// </summary>
    public void ShowTutorial(Gesture gesture, GameObject clickTarget = null)
    {
        StopCoroutine("ShowShake");
        curGesture = gesture;
        mInputGesture = Gesture.None;
        switch (gesture)
        {
            case Gesture.DragonGuid:
                GameUI.instance.ShowDragonSkillGuid();
                break;
            case Gesture.WeaponGetShow:
                GameUI.instance.ShowWeaponEffect();
                break;
            case Gesture.SHAKE:
                StartCoroutine("ShowShake");
                break;
            default:
                TutorialUI ui = ShowPanel();
                if (ui != null)
                    ui.ShowWithDuration(ToPanelGesture(gesture), clickTarget, gestureShowTime);
                break;
        }
    }

    /// <summary>
    /// 隐藏正在提示的手势。没有文字提示时 TutorialPanel 一起隐藏
    /// </summary>
    public void hideCurTutorialTip()
    {
        StopCoroutine("ShowShake");
        curGesture = Gesture.None;
        TutorialUI ui = GetUI();
        if (ui != null)
        {
            ui.StopCoroutine("Show");
            ui.Hide();
            ui.showClick = false;
        }
        if (!isTipShowing)
            UIManager.instance.HidePanel(PanelNames.TutorialPanel);
    }

    /// <summary>
    /// 在 TutorialPanel 上显示一段文字，time 秒后隐藏
    /// </summary>
    public void ShowTutorialTip(string text, float time)
    {
        TutorialUI ui = ShowPanel();
        if (ui == null)
            return;
        ui.ShowTip(text, time);
        ui.contentLabel.gameObject.SetActive(true);
        isTipShowing = true;
        StopCoroutine("HideTip");
        StartCoroutine("HideTip", time);
    }

    IEnumerator HideTip(float time)
    {
        yield return new WaitForSeconds(time);
        isTipShowing = false;
        TutorialUI ui = GetUI();
        if (ui != null)
        {
            ui.contentLabel.text = "";
            ui.contentLabel.gameObject.SetActive(false);
        }
        if (curGesture == Gesture.None)
            UIManager.instance.HidePanel(PanelNames.TutorialPanel);
    }

    /// <summary>
    /// 摇晃（左右倾斜）：左、右提示轮流显示，直到提示隐藏
    /// </summary>
    IEnumerator ShowShake()
    {
        TutorialUI ui = ShowPanel();
        bool left = true;
        while (ui != null && curGesture == Gesture.SHAKE)
        {
            ui.Hide();
            if (left)
                ui.ShowLeft();
            else
                ui.ShowRight();
            left = !left;
            yield return new WaitForSeconds(shakeSwitchTime);
        }
    }

    /// <summary>
    /// 跑酷引导的手势用 TutorialUI 上对应的提示：下滑用下，点击和切西瓜用点击
    /// </summary>
    private Gesture ToPanelGesture(Gesture gesture)
    {
        switch (gesture)
        {
            case Gesture.SLIDE_DOWN:
                return Gesture.Down;
            case Gesture.CLICK:
            case Gesture.CUT:
                return Gesture.Click;
        }
        return gesture;
    }

    private TutorialUI ShowPanel()
    {
        UIManager.instance.ShowPanel(PanelNames.TutorialPanel);
        return GetUI();
    }

    private TutorialUI GetUI()
    {
        GameObject panel = UIManager.instance.GetPanel(PanelNames.TutorialPanel);
        return panel != null ? panel.GetComponent<TutorialUI>() : null;
    }
}
