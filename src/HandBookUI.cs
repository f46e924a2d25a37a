/*
 * Backs a help panel whose only behaviour is closing itself; the close listener is attached while
 * the panel is enabled and detached on disable, and a close asks UIManager to hide this panel by
 * name.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandBookUI : IptvPanel
{
    public Button CloseButton;

    public override void OnEnable()
    {
		base.OnEnable ();
        CloseButton.onClick.AddListener(OnCloseButtonClicked);
        
    }

    public override void OnDisable()
    {
        base.OnDisable();
        CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
    }

    public void OnCloseButtonClicked()
    {
        UIManager.instance.HidePanel(UIPanelNames.HandBookUI);
    }

    public void Start()
    {
    }
    public void Update()
    {

    }

    void OnClose(){
        OnCloseButtonClicked ();
    }
}
