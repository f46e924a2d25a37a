/*
 * Shows a promotion image panel: the static OpenUI shows it above the top panel and passes data to
 * the instance set in Awake, while OnClickOpen has the manager open the URL, then hides the panel.
 */
using ValbeVo;


public class PromotionDetailUI : IptvPanel
{
    public UnityEngine.UI.RawImage img;
    private PromotionManager mgr;
    private static PromotionDetailUI instance;
    private PromotionPos pos;
    private PromotionDataVO data;

    void Awake()
    {
        instance = this;
        mgr = PromotionManager.instance;
    }

    void SetData(PromotionPos pos, PromotionDataVO data)
    {
        this.pos = pos;
        this.data = data;
        // With no texture, the image keeps its previous texture.
        if (data.imgTexture != null)
        {
            img.texture = data.imgTexture;
        }
    }

    public void OnClose()
    {
        Close();
    }

    public void OnClickOpen()
    {
        mgr.OpenUrl(pos, data);
        Close();
    }
    void Close()
    {
        UIManager.instance.HidePanel(UIPanelNames.PromotionDetailUI, true);
    }

    public static void OpenUI(PromotionPos pos, PromotionDataVO data)
    {
        UnityEngine.Debug.LogError("PromotionDetailUI OpenUI");
        // Null data returns before the panel is shown.
        if (data == null) { return; }
        UIManager.instance.ShowPanel(UIPanelNames.PromotionDetailUI, UIManager.instance.GetTopPanelZ() + 1000);
        // The instance set in Awake must already exist here.
        instance.SetData(pos, data);
    }
}
