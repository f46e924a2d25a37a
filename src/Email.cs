/*
 * Shows an unread-mail badge and opens the mail dialog when the button is clicked. Awake
 * subscribes to the mail count event before asking the SDK for the count, so the reply reaches
 * OnEmailChanged. OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Email : MonoBehaviour
{

    public Text MainCountText;

    public Button MailButton;
    public void Awake()
    {
        GameEventDispatcher.addListener("OnMailCountChangeEvent", OnEmailChanged);
        //Send Request
        AldeniaManager.instance.aldeniaSDK.GetNeverReadMailNum();

    }
    public void OnEnable()
    {
        // Paired with the removal in OnDisable, so re-enabling never stacks a second OpenMail
        // listener.
        MailButton.onClick.AddListener(OpenMail);
    }

    public void OnDisable()
    {
        MailButton.onClick.RemoveListener(OpenMail);
    }

    public void OnEmailChanged(object sender, GameEvent evt)
    {
        OnMailCountChangeEvent mailrmTip = (OnMailCountChangeEvent)evt;

        // The badge is the text's parent object, and it is hidden when the count is zero or less.
        if (mailrmTip.curCount > 0)
        {
            MainCountText.text = mailrmTip.curCount.ToString();
            MainCountText.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            MainCountText.transform.parent.gameObject.SetActive(false);
        }
    }
    public void OpenMail()
    {

        AldeniaManager.instance.aldeniaSDK.showMailDialogT("normal");
    }

    public void OnDestroy()
    {
        GameEventDispatcher.removeListener("OnMailCountChangeEvent", OnEmailChanged);

    }
}
