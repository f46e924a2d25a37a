/*
 * Displays one lottery reward. BindData sets the item's sprite and count label, then restarts a
 * coroutine that hides the background, waits delay seconds, shows it again and scales the item
 * area up from zero with a DOTween ease after aniDelay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class LotteryRewardItem : MonoBehaviour
{
	public float duration = 0.5f;
	
	public Ease curve = Ease.OutBack;
	
	public float delay = 0f;
	
	public float aniDelay = 0f;
	
	public RectTransform BkgArea;
	
	public RectTransform ItemArea;
	
	public Image spLogo;
	
	public Text labNum;
	
	private Tweener tween;
	
	IEnumerator ShowItem ()
	{
		BkgArea.gameObject.SetActive (false);
		
		ItemArea.localScale = Vector3.zero;
		
		yield return new WaitForSeconds(delay);
		
		BkgArea.gameObject.SetActive (true);
		
		tween = ItemArea.DOScale (1f, duration).SetEase (curve).SetDelay (aniDelay);
	}
	
	public void BindData(Item item)
	{
        // The previous tween is completed and killed and the coroutines are stopped first, so a
        // rebind during the animation starts clean instead of two animations fighting over the
        // scale.
        DG.Tweening.TweenExtensions.Kill(tween, true);
		
		StopAllCoroutines ();
		Item itemInfo = ItemManager.instance.GetItem(item.itemId);
		
		ImageUtil.SetSprite (spLogo, itemInfo.spriteName);
		
		switch (itemInfo.tag)
		{
		case "role":
		case "pet":
		case "rider":
			// Role, pet and rider rewards show the count with an hours suffix; other items show x
			// followed by the count.
			labNum.text = item.Count + "小时";
			break;
		default:
			labNum.text = "x" + item.Count;
			break;
		}
		StartCoroutine (ShowItem ());
	}
}
