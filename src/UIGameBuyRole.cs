/*
 * Shows a role purchase panel by name. Closing it hides the panel and resumes the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGameBuyRole : MonoBehaviour
{
    private const string c_name = "UIGameBuyRole";
    public static UIGameBuyRole s_instance = null;

    public Text m_labelButtonGet;
    public Text m_labelInfoGet;

    public void Awake()
    {
        s_instance = this;
    }

    public static void Show(int id, int type = 0)
    {
        UIManager.instance.ShowPanel(c_name);
    }

    void initLabel()
    {
        m_labelInfoGet.text = "解锁当前角色，永久为您抢钱！";
        m_labelButtonGet.text = "永久拥有";
    }

    public void onClickClose()
    {
        // The panel is hidden first, so gameplay resumes without it on screen.
        UIManager.instance.HidePanel(c_name);
        BRAREDORInterface.instance.ResumeGame();
    }
}
