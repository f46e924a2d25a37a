/*
 * Plays a click sound when a pointer presses this object, skipping presses on a Button that is not
 * interactable, and uses the back-button sound when isBack is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonClickMusicHandler : MonoBehaviour, IPointerDownHandler {
	public bool isBack = false;//是否有音效功能检查 如果有 播放有音效功能设置
	Button button;
	Toggle toggle;
	public void Awake()
	{
		button = GetComponent<Button>();
	}
	
	//UGUI stuff
	//点击按钮时至播放音效
	public void OnPointerDown(PointerEventData eventData) 
	{
        if (button != null && !button.interactable) return;
		PlayButtonMusic();
	}
	
	private void PlayButtonMusic()
	{
		if (isBack) {
			MusicManager.instance.PlayBackButtonClick ();
		} else {
			MusicManager.instance.PlayButtonClick ();
		}

	}
	
}
