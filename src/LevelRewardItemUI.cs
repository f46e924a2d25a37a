using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One reward in LevelOverRewardUI: the item's icon and count, placed at a local position in the
/// reward row.
/// </summary>
public class LevelRewardItemUI : MonoBehaviour
{
    public Image imgIcon;
    public Text textCount;

    public void Show(string spriteName, int count, Vector3 localPos)
    {
        gameObject.SetActive(true);
        ImageUtil.SetSprite(imgIcon, spriteName);
        textCount.text = "x" + count;
        transform.localPosition = localPos;
    }
}
