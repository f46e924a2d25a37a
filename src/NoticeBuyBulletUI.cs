/*
 * Panel offering a bullet refill purchase: Show opens it through UIManager, OnConfirm logs the
 * intent and starts a tagged payment, and a successful payment, like closing, resumes the game and
 * hides the panel.
 */
using UnityEngine;


public class NoticeBuyBulletUI : MonoBehaviour
{
    private  const string Name = "NoticeBuyBulletUI";
	public GameObject rlFinger;

    public static void Show(int depth = -1)
    {
        if (depth < 0)
        {
            // A negative depth places the panel 500 above the current top panel.
            depth = UIManager.instance.GetTopPanelZ() + 500;
        }

        UIManager.instance.ShowPanel(Name, depth);
    }


    void OnEnable()
    {
		rlFinger.SetActive(DataController.instance.GetShowFingerInButton());
    }

    public void OnConfirm()
    {
		LogSender.SaveIntentPayInfo (PayReason.无尽模式补充弹药, -805, -1,-1, PayPos.无尽模式复活界面, "");
        PaymentManager.instance.StartPayByTag(-1, "propgift", (1), OnPayResult);
    }

    /// <summary>
    /// A failed payment leaves the panel open.
    /// </summary>
    void OnPayResult(bool result, int param1, int param2)
    {
        if (result == true)
        {
            OnClose();
        }
    }

    public void OnClose()
    {
        BRAREDORInterface.instance.ResumeGame();
        UIManager.instance.HidePanel(Name);
    }
}
