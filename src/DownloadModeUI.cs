/*
 * Shows how far a model download has got. ShowDownloadProgress stores the helper and callback in
 * static fields, registers the callback and opens the panel. Update then polls m_assetFromWWW
 * every frame, copying its progress to the bar and hiding the panel once it is done. The static
 * helper must therefore be set before the panel's Update runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class DownloadModeUI : IptvPanel {

	public ProgressBar DownloadProgress;
    public Button CloseButton;
    private static GameModelHelper _modelHelper;
    private static CallBack_Void_I _callback;

    public void Awake()
	{
		DownloadProgress.CurrentValue = 0;
	}

    public void Update()
    {
        // Once done, the panel is hidden; until then the bar shows the progress value.
        if(_modelHelper.m_assetFromWWW.isDone)
        {
            CloseDownloadUI();
        }
        else
        {
            DownloadProgress.CurrentValue = _modelHelper.m_assetFromWWW.progress;
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        CloseButton.onClick.AddListener(OnCloseButtonClicked);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
    }

	public static void ShowDownloadProgress(GameModelHelper modelHelper, CallBack_Void_I callback)
	{
        _modelHelper = modelHelper;
        _callback = callback;
        modelHelper.addListener(callback);
        UIManager.instance.ShowPanel(UIPanelNames.DownloadModelUI, 0);
	}

    private void OnCloseButtonClicked()
    {
        // Cancelling needs confirmation: a true answer stops the download and closes the panel,
        // while false leaves both running.
        GameHelper.ShowDialogPanel(UIManager.instance, "确认取消下载?",   (isCancle) =>
        {
            if(isCancle)
            {
                _modelHelper.CancelDownLoadAsset();
                CloseDownloadUI();
            }
        });
    }

    private static void CloseDownloadUI()
    {
        UIManager.instance.HidePanel(UIPanelNames.DownloadModelUI, true);
    }

    void OnClose()
    {
        OnCloseButtonClicked();
    }
}
