/*
 * Panel for entering a redemption code. A non-empty entry goes to the SDK's getCDKeyData with no
 * callback and the panel closes, while an empty entry only shows an alert. Button listeners are
 * attached on enable and detached in OnClose.
 */
using ValbeVo.FF;
using UnityEngine;
using UnityEngine.UI;

public class InputCodeUI : IptvPanel
{
    public InputField inputText;
    public Button ConfirmButton;
    public Button CloseButton;

    public override void OnEnable()
    {
        base.OnEnable();
        
        CloseButton.onClick.AddListener(OnClose);
        ConfirmButton.onClick.AddListener(OnSure);
        inputText.text = "";
    }

    public void OnSure()
    {
        Debug.Log(inputText.text);

        if ( inputText.text != null && inputText.text.Length > 0) {

			string input = inputText.text;

			AldeniaManager.instance.aldeniaSDK.getCDKeyData (input, null);
			OnClose ();
		} else {
			UIManager.instance.showAlertTip ("请输入兑换码！");
		}
    }

    public void OnClose()
    {
        CloseButton.onClick.RemoveListener(OnClose);
        ConfirmButton.onClick.RemoveListener(OnSure);
        UIManager.instance.HidePanel(UIPanelNames.InputStringUI,true);
    }
}
