/*
 * Shows the name and the first two preview images of the skill whose ID is set in previewSkillId
 * before the panel opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillPreviewUI : IptvPanel {
    public static int previewSkillId = 0;
    public Text SkillNameText;
    public Image SkillPreviewImage1,SkillPreviewImage2;
    public Button CloseButton;

    public void Start()
    {
        SkillV2 skillConfig = SkillConfigManager.getSkill(previewSkillId);
        SkillNameText.text = skillConfig.Iitem.name;

        string[] _preImgsNames = skillConfig.getSkillPreviewImages;
        // Start runs once, so a panel that is reused keeps its first skill. The image array needs
        // at least two entries.
        ImageUtil.SetSprite(SkillPreviewImage1, _preImgsNames[0]);
        ImageUtil.SetSprite(SkillPreviewImage2, _preImgsNames[1]);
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

    public void OnCloseButtonClicked()
    {
        UIManager.instance.HidePanel(UIPanelNames.SkillPreviewUI, true); 
    }

    private void OnClose()
    {
        OnCloseButtonClicked();
    }
}
