/*
 * Shows a two-line dialog and, on confirm, loads a scene named by the caller. A static
 * ShowRoleDialog call stores the two texts, the scene name and a callback in static fields, then
 * opens the panel. Awake copies the texts into the labels. Both buttons run the stored callback
 * before hiding the panel, and confirming also hides the level success and failure panels before
 * loading.
 */
using ValbeVo.FF;
using UnityEngine;
using UnityEngine.UI;

/*
 *  角色解锁提示面板
 * 
 */
public class RoleDialogUI_PushUI : IptvPanel
{

    public Text[] DialogText;
    // 取消按钮
    public Button CloseButton;
    // 确定按钮
    public Button ConfirmButton;

    static string[] _DialogStrings;
    static string _PanelNames;
    static CallBack_Void _callback;

    public static void ShowRoleDialog(string DialogStrings_PanelName, CallBack_Void callback)
    {
        // Expects at least three '#'-separated parts: two dialog lines, then the panel name. For
        // example, "A#B#Shop" gives the texts A and B and the name Shop.
        string[] DialogStrings_PanelNames = FFGameHelper.StringToStrings(DialogStrings_PanelName, '#');
        _DialogStrings = new[] { DialogStrings_PanelNames[0], DialogStrings_PanelNames[1] };
        _PanelNames = DialogStrings_PanelNames[2];
        _callback = callback;
        UIManager.instance.ShowPanel(UIPanelNames.RoleDialogUI_PushUI, 0);
    }

    /// <summary>
    /// Takes the panel name from the third entry when present; otherwise the panel name from the
    /// previous call stays, so confirming loads whatever was set last.
    /// </summary>
    public static void ShowRoleDialog(string[] DialogStrings_PanelNames, CallBack_Void callback)
    {
        _DialogStrings = DialogStrings_PanelNames;
        if (DialogStrings_PanelNames.Length > 2)
            _PanelNames = DialogStrings_PanelNames[2];
        _callback = callback;
        UIManager.instance.ShowPanel(UIPanelNames.RoleDialogUI_PushUI, 0);
    }

    /// <summary>
    /// Reads the static strings, so ShowRoleDialog must have run before the panel is created; only
    /// the first two labels and strings are used.
    /// </summary>
    public void Awake()
    {
        for (int i = 0; i < 2; i++)
        {
            DialogText[i].text = _DialogStrings[i];
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        CloseButton.onClick.AddListener(OnCloseButtonClicked);
        ConfirmButton.onClick.AddListener(OnConfirmButtonClicked);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
        ConfirmButton.onClick.RemoveListener(OnConfirmButtonClicked);
    }

    void OnCloseButtonClicked()
    {
        _callback();
        UIManager.instance.HidePanel(UIPanelNames.RoleDialogUI_PushUI, true);
    }

    /// <summary>
    /// Runs the callback and hides this panel first, then loads the stored panel name.
    /// </summary>
    void OnConfirmButtonClicked()
    {
        OnCloseButtonClicked();
        UIManager.instance.HidePanel(UIPanelNames.LevelSuccessUI, true);
        UIManager.instance.HidePanel(UIPanelNames.LevelFailedUI, true);
        LoadingUI.StartLoadScene(LoadingType.CustomUI, _PanelNames);
    }

}
