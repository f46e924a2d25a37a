/*
 * Fills HelpText once on Start with the help text from the payment SDK. The exit button and
 * OnClose both hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpUI : IptvPanel {

    public Text HelpText;
    public Button ExitButton;

	void Start () 
	{
        HelpText.text = PaymentManager.instance.paymentSdk.getHelp();
	}

    public override void OnEnable()
    {
        base.OnEnable();
        ExitButton.onClick.AddListener(OnExitButtonClicked);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        ExitButton.onClick.RemoveListener(OnExitButtonClicked);
    }

    private void OnExitButtonClicked()
    {
        UIManager.instance.HidePanel(UIPanelNames.HelpUI, true);
    }

    void OnClose()
    {
        OnExitButtonClicked();
    }
}
