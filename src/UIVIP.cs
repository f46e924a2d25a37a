/// <summary>
/// Legacy entry to the VIP screen. It has no panel of its own: it opens the VIPUI panel through
/// UIManager, as VipButton does.
/// </summary>
public class UIVIP
{
    public static void Show()
    {
        Show(-1, -1);
    }

    /// <summary>
    /// A negative depth puts the panel 500 above the current top panel. VIPUI always shows
    /// VIPManager.getMessage(-1), and getMessage ignores its level, so level selects nothing.
    /// </summary>
    public static void Show(int level, int depth)
    {
        if (depth < 0)
        {
            depth = UIManager.instance.GetTopPanelZ() + 500;
        }
        VIPUI.BeforePos = PayPosCustom.VIP界面;
        UIManager.instance.ShowPanel(UIPanelNames.VIPUI, depth);
    }
}
