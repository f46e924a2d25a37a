/*
 * Displays one star-count reward tier of a chapter and lets the player claim it. ShowAttribute
 * caches the chapter, tier index and items. It then picks the button state from the player's stars
 * and from the claimed flag held by ModelLevelChapter. OnGetReward later uses those cached values
 * to grant the items and record the claim.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ValbeVo.FF;

public class LevelStarRewardUIItem : MonoBehaviour
{
    public Text NeedStarCoutText;
    public ShowItemCount[] rewardItems;
    public Button getRewardButton;
    public Sprite[] StateSprite;
    public Text LeftNeedCountText;
    List<Item> _items;
    int _chapteId;
    int _rewardIndex;
    int _starCount;
    #region logic
    public void OnEnable()
    {
        // Adding here and removing in OnDisable registers the handler once per activation, so
        // click handlers do not stack.
        getRewardButton.onClick.AddListener(OnGetReward);
    }
    public void OnDisable()
    {
        getRewardButton.onClick.RemoveListener(OnGetReward);
    }

    public void ShowAttribute(chapterRewardMessage rewardMessage, int starCount,int chapterId,int rewardIndex)
    {
        _chapteId = chapterId;
        _rewardIndex = rewardIndex;
        _items = rewardMessage.RewardItems;
        _starCount = rewardMessage.starCount;
        NeedStarCoutText.text = _starCount.ToString();
        // starCount is the player's total while _starCount is the tier's requirement; with 15
        // required and 9 owned, the else branch shows 9/15 and a disabled button.
        bool isComplete = _starCount <= starCount;
        LeftNeedCountText.gameObject.SetActive(!isComplete);
        if (isComplete)
        {
            getRewardButton.interactable = !ModelLevelChapter.instance.isStarRewardGet(chapterId, rewardIndex);
            // StateSprite index 1 marks claimable, 2 already claimed, and 0 (below) not yet
            // reached.
            GameHelper.SetSpriteCustom(getRewardButton, getRewardButton.interactable ? StateSprite[1] : StateSprite[2]);
        }
        else
        {
            GameHelper.SetSpriteCustom(getRewardButton, StateSprite[0]);
            LeftNeedCountText.text = starCount + "/" + _starCount;
            getRewardButton.interactable = false;
        }
        // Expects rewardItems to have at least as many slots as the tier has items.
        for (int i = 0; i < _items.Count; i++)
        {
            rewardItems[i].ShowItem(_items[i].itemId, 0, _items[i].Count,"",false);
        }
    }
    void OnGetReward()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "星级奖励界面", "领取按钮", string.Concat(_chapteId, "_", _starCount));
        FFGameHelper.AddItems(ItemManager.instance, _items);
        CustomRewardItemUI.ShowRewardItems(_items, () =>
        {
       
        });

        // Recording the claim makes later ShowAttribute calls for this tier render it as claimed
        // and non-interactable.
        ModelLevelChapter.instance.setStarRewardGet(_chapteId, _rewardIndex);
        getRewardButton.interactable = false;
        GameHelper.SetSpriteCustom(getRewardButton, StateSprite[2]);
    }
    #endregion
}
