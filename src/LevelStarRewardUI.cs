/*
 * Fills each reward slot for the chapter currently chosen in LevelChooseUI on Start, passing it
 * that chapter's star count, its reward message, the chapter id and the slot index. The close
 * button hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelStarRewardUI : MonoBehaviour {

	public Button CloseButton;
	public LevelStarRewardUIItem[] rewardItems;
	void Start () {
		int chapterid = LevelChooseUI.instance.currentChapter;
		int count = ModelLevelChapter.instance.getChapterStarCount (chapterid);
		chapterRewardMessage[] messages = ModelLevelChapter.instance.getChapterAttribute (chapterid).messages;
		// messages must have at least as many entries as rewardItems, because slot i reads
		// messages[i].
		for (int i = 0; i < rewardItems.Length; i++) {
			rewardItems[i].ShowAttribute(messages[i],count,chapterid,i);
		}
	}
	
	public void OnEnable()
	{
		CloseButton.onClick.AddListener(OnCloseButtonClicked);
	}
	public void OnDisable()
	{
		CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
	}
	
	private void OnCloseButtonClicked()
	{
		UIManager.instance.HidePanel(UIPanelNames.LevelStarRewardUI, true);
	}
	
	void OnClose()
	{
		OnCloseButtonClicked();
	}
}
