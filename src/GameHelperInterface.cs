/*
 * Declares the hooks a game helper implements: platform checks, video playback with callbacks,
 * dialog UI access, and recording which item a deal upgraded and to what level.
 */
using UnityEngine.UI;

public interface GameHelperInterface{

	//是否参加考试
	bool IsExaminationDate();

    //主播活动设置购买项
    void SetShowSpecialUserBuyItem(int _itemId, DealReason _reson);

    //是否ios
    bool IsIOS();

    void PlayVideo(CallBack_Void _callBack);

    bool IsUU();

    void PlayFreeDiamondVideo(CallBack_Void_B _callBack);

    void LevelUIItemClick(Button btn);

    void ShowDialogUI();

    string DialogUIName();

    void SaveUpgradeItemId(DealReason _reason, int _itemId, int _toLevel = 0);

}
