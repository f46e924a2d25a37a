/*
 * Shows a two-line guide dialog that pauses the game and closes itself after CloseDelay or through
 * the close button. ShowRoleDialog must run before the panel opens, because it fills the static
 * text and callback that Awake and the close handler read. getIsShow returns true only the first
 * time it is asked about a level, saving a 0 flag for that level with PlayerUtils.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ValbeVo.FF;

public class RoleDialogUI_Guid : IptvPanel
{
    public Text[] DialogText;
    public Button CloseButton;
    public float CloseDelay;

    private static string[] _DialogStrings;

    private static CallBack_Void _callBack;

    private static int _level;

    public static void ShowRoleDialog(string DialogStrings, CallBack_Void callback = null)
    {
        _callBack = callback;
        string[] dialogs = FFGameHelper.StringToStrings(DialogStrings, '#');
        // The input needs at least two '#'-separated parts; any parts after the second are
        // dropped.
        _DialogStrings = new string[] { dialogs[0], dialogs[1] };
        UIManager.instance.ShowPanel(UIPanelNames.RoleDialogUI_Guid);
    }

    public static bool getIsShow(int level)
    {
		_level = level;
        if (PlayerUtils.GetInt("Guid_Dialog_"+level,1) == 1){
			PlayerUtils.Save("Guid_Dialog_"+level,0);
            return true;
        }
        return false;
    }

    public void Awake()
    {
        BRAREDORInterface.instance.mInf.PauseGame(false);
        Invoke("OnCloseButtonClicked", CloseDelay);

        for (int i = 0; i < 2; i++)
        {
            DialogText[i].text = _DialogStrings[i];
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        if (CloseButton != null)
        {
            CloseButton.onClick.AddListener(OnCloseButtonClicked);
        }
    }

    public override  void OnDisable()
    {
        base.OnDisable();
        if (CloseButton != null)
            CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
    }

    /// <summary>
    /// Runs the stored callback before resuming the game and hiding the panel.
    /// </summary>
    void OnCloseButtonClicked()
    {
        if (_callBack != null)
        {
            _callBack();
        }
        BRAREDORInterface.instance.mInf.ResumeGame();
        UIManager.instance.HidePanel(UIPanelNames.RoleDialogUI_Guid, true);
        
    }
}
