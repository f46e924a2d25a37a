/*
 * A quit-confirmation dialog in which two buttons hide the dialog through the UI manager and the
 * third closes the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogQuitUI : IptvPanel
{
    public Button ButtonCancel;
    public Button ButtonConfirm;
    public Button ButtonConfirm2;

    public override void OnEnable()
    {
        base.OnEnable();

        // The same handlers are removed in OnDisable, so re-enabling the panel does not add
        // duplicate callbacks.
        ButtonCancel.onClick.AddListener(OnButtonCancelClicked);
        ButtonConfirm.onClick.AddListener(OnButtonCancelClicked);
        ButtonConfirm2.onClick.AddListener(OnButtonConfirmClicked);
    }

    public override void OnDisable()
    {
        base.OnDisable();

        ButtonCancel.onClick.RemoveListener(OnButtonCancelClicked);
        ButtonConfirm.onClick.RemoveListener(OnButtonCancelClicked);
        ButtonConfirm2.onClick.RemoveListener(OnButtonConfirmClicked);
    }


    private void OnButtonCancelClicked()
    {
        // Hides this dialog by its path key.
        UIManager.instance.HidePanel("currentUI/DialogQuitUI", true);
    }

    private void OnButtonConfirmClicked()
    {
        Application.Quit();
    }
}
