/*
 * Draws a row of index markers with an optional gift marker at the end, creating Images as needed
 * and highlighting the current index.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ShowIndexWithCount : MonoBehaviour {
	public Sprite[] sprites;
	public List<Image> ImageList = new List<Image>();

	public void refresh(int Count,int curIndex,bool isWithGift,List<int> _list){

		var StartIndex = ImageList.Count;
		// The list grows to Count+1 images but never shrinks, and the extra last slot is the gift
		// marker. New markers whose 1-based number is in _list start hidden.
		for (int i = StartIndex; i < 	Count+1; i++) {
			ImageList.Add(new GameObject(i.ToString()).AddComponent<Image>());
			ImageList[i].transform.parent = this.transform;
			ImageList[i].transform.localScale = Vector3.one;
			ImageList[i].transform.localPosition = Vector3.zero;

			ImageList[i].sprite = sprites[0];
			if(_list != null && _list.Contains(i+1))
			{
				ImageList [i].gameObject.SetActive (false);
			}
		}

		for (int i = 0; i < 	Count; i++) {
			ImageList[i].sprite = sprites[0];
			// curIndex is 1-based: with Count 3 and curIndex 2, image 1 gets sprites[1] and images
			// 0 and 2 get sprites[0].
			if(i == curIndex - 1){
				ImageList[i].sprite = sprites[1];
			}
			else {
				ImageList[i].sprite = sprites[0];
			}
		}

		// The last image in the list is the gift marker, highlighted only when curIndex is 0.
		ImageList [ImageList.Count-1].gameObject.SetActive (isWithGift);
		if (isWithGift) {
			ImageList [ImageList.Count-1].sprite = sprites [curIndex == 0 ? 1 : 0];
		}

	}
}
