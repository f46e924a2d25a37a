/*
 * Shows one notice panel with a message, an optional callback that is told whether the user
 * confirmed, and an optional auto-close timer. Show either opens the panel through UIManager or,
 * if it is already visible, stores the request and applies it 0.1 seconds later through
 * RefreshPageDelay. The button handlers report true or false to the callback before hiding.
 */
using UnityEngine;
using UnityEngine.UI;


public class NoticeUI : MonoBehaviour {
	private const string Name = "NoticeUI";
    public static  NoticeUI instance;
    public Text labMessage;
    private float timeToClose = -1f;
    private CallBack_Void_B callback;
    private string delayMsg;
    private CallBack_Void_B delayCallback;

	public static void Show(string message, CallBack_Void_B callback = null, float timeToClose = -1,int depth=0)
	{
        if (instance !=null && instance.gameObject.activeSelf) {
            instance.delayMsg  = message;
            instance.delayCallback = callback ;
            instance.delayTimeToClose =timeToClose ;
          
            // Only one pending request is kept: a second call within 0.1 seconds overwrites the
            // delay fields. The refresh reopens the panel at depth 0, not at the depth passed in.
            instance.Invoke("RefreshPageDelay", 0.1f);
           
            return;
        }
        UIManager.instance.ShowPanel(Name, depth);
       // Calling ShowPage right after ShowPanel relies on the panel being active, so that Awake
       // has already set instance.
       instance.ShowPage(message, callback, timeToClose);
    }

    private void RefreshPageDelay() {
        UIManager.instance.ShowPanel(Name, 0);
        ShowPage(delayMsg, delayCallback, delayTimeToClose);
    }
    void Awake()
    {
        instance = this; 
    }
    private void ShowPage(string message, CallBack_Void_B callback, float timeToClose)
    {
        labMessage.text = message;
        this.callback = callback;
        this.timeToClose = timeToClose;

        // Cancelling first stops an earlier timer from closing this newer message. A timeToClose
        // of zero or less leaves the panel open until a button is pressed.
        CancelInvoke("Hide");
        if (timeToClose > 0)
        {
            Invoke("Hide", timeToClose);
        }
    }
    public void Hide()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    public void OnConfirm()
    {
        if (callback != null)
        {
            callback(true);
        }

        Hide();
    }
    public void Close()
    {
        if (callback != null)
        {
            callback(false);
        }
        // Cancelling the timer keeps a pending Hide from firing after the panel has closed;
        // OnClose does not do this.
        CancelInvoke("Hide");

        Hide();
    }
    public void OnClose()
    {
        if (callback != null)
        {
            callback(false);
        }

        Hide();
    }

    private float delayTimeToClose =0;
}
