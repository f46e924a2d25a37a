/*
 * Dialog button handlers: both hide the quit dialog panel, and OnQuit then also exits the
 * application.
 */
using UnityEngine;

public class QuitGameUI : MonoBehaviour
{
    public void OnClose()
    {
        UIManager.instance.HidePanel("currentUI/DialogQuitGameUI", true);
    }

    public void OnQuit()
    {
        UIManager.instance.HidePanel("currentUI/DialogQuitGameUI", true);
        Application.Quit();
    }
}
