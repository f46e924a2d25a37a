using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Guide shown by UISpeak after a story dialogue whose hasGuid is 1: the level's guide message
/// and the item it points at.
/// </summary>
public class UIStoryGuidPanel : MonoBehaviour
{
    private const string c_name = "UIStoryGuidPanel";
    private static UIStoryGuidPanel s_instance;

    public Text m_labelMessage;
    public Text m_labelName;
    public Image m_spriteIcon;

    public void Awake()
    {
        s_instance = this;
    }

    public static void Show(SpeakModelLevel speakLevel)
    {
        int zOrder = UIManager.instance.GetTopPanelZ();
        UIManager.instance.ShowPanel(c_name, zOrder + 1);
        s_instance.init(speakLevel);
    }

    private void init(SpeakModelLevel speakLevel)
    {
        Item item = ItemManager.instance.GetItem(speakLevel.guidItem);
        m_labelMessage.text = speakLevel.guidMessage;
        m_labelName.text = item.name;
        ImageUtil.SetSprite(m_spriteIcon, item.spriteName);
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(c_name);
    }
}
