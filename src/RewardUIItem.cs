/*
 * Fills one tile of the seven-day sign-in reward list from a SevenDayRewardData row. It sets the
 * day number, text and reward image, then picks the background sprite and masks by comparing the
 * player's current day with the tile's DayNum. Sprites and the highlight effect come from the
 * SevenDayRewardUI singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[System.Serializable]
public class RewardUIItem : MonoBehaviour
{
    public Text textDayNum;
    public Image imgDayBackGround;
    public Text textContent;
    public Image imgReward;
    public GameObject imgMask;
    public GameObject imgGotMask;
    public Transform transEffectFather;
   
    public void RefreshItem(int _day, SevenDayRewardData _data, bool _isGoet)
    {
        textDayNum.text = _data.DayNum.ToString();
        textContent.text = _data.ContentText;
        ImageUtil.SetSprite(imgReward, _data.ImageName);
        // If _day is 3, a tile with DayNum 2 is past and gets both masks, the DayNum 3 tile is lit
        // and shows the claimed mask only when _isGoet is true, and DayNum 4 is grey with just the
        // plain mask.
        if (_day > _data.DayNum)
        {
            ImageUtil.SetSprite(imgDayBackGround, SevenDayRewardUI.instance.m_DayNumBGGrey);
            imgMask.SetActive(true);
            imgGotMask.SetActive(true);
        }
        else if (_day == _data.DayNum)
        {
            ImageUtil.SetSprite(imgDayBackGround, SevenDayRewardUI.instance.m_DayNumBGLight);
            imgMask.SetActive(false);
            imgGotMask.SetActive(_isGoet);
            SevenDayRewardUI.instance.ShowEffect(transEffectFather);
        }
        else
        {
            ImageUtil.SetSprite(imgDayBackGround, SevenDayRewardUI.instance.m_DayNumBGGrey);
            imgMask.SetActive(true);
            imgGotMask.SetActive(false);
        }
    }
}
