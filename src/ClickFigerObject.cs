/*
 * Flips spriteImage between sprites[0] and sprites[1] every changeDelay seconds while enabled,
 * restarting at index 0 each time it is enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ClickFigerObject : MonoBehaviour {
	public float changeDelay = 0.5f;
	public Sprite[] sprites;
	public Image spriteImage;
	int curSprite;


	void OnEnable(){
		curSprite = 0;
		StartCoroutine (change());
	}
	IEnumerator change(){
		spriteImage.overrideSprite = sprites [curSprite];
		yield return new WaitForSeconds(changeDelay);
		// Only indices 0 and 1 are ever used, so sprites needs at least two entries.
		curSprite = curSprite == 0?1:0;
		StartCoroutine (change());
	}
}
