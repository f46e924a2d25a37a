/*
 * Shows a help panel whose text comes from the payment SDK.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHelp : MonoBehaviour {
	private const string c_name = "UIHelp";
    public Text help;
	void Start ()
    {
        // Start runs once, so the help text is read only on first use.
        help.text = PaymentManager.instance.paymentSdk.getHelp();
	}
	
	public static void Show()
    {
        UIManager.instance.ShowPanel(c_name);
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(c_name);
    }
}
