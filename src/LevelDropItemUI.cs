/*
 * Serializable bundle of a container object, an image and a text label.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LevelDropItemUI
{
	public GameObject rlContent;
	public Image spLogo;
	public Text labNums;
}
