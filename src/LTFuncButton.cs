/*
 * A Unity UI Button subclass whose serialized mType chooses one click action, added in Awake after
 * a click-sound listener. The actions are: sending the nickname or redemption code typed into
 * mInput to the SDK, opening the mail dialog, or opening the support view. For the mail type, the
 * button also subscribes to "OnMailCountChangeEvent" and asks the SDK for the unread count, so the
 * badge (rlMailNum and mMailNum) follows later count events. OnDestroy removes that subscription.
 * Nickname results come back through UpdateResult, which reports to the enclosing BaseLTPanel
 * found in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 功能性按钮
/// </summary>
[AddComponentMenu("UI/LT功能性按钮", 30)]
public class LTFuncButton : Button {

    /// <summary>
    /// 按钮功能类型
    /// </summary>
    [SerializeField]
    private LTFuncType mType = LTFuncType.无;

    /// <summary>
    /// 输入框
    /// </summary>
    [SerializeField]
    private InputField mInput = null;

    /// <summary>
    /// 有邮件时，角标的显示
    /// </summary>
    [SerializeField]
    private GameObject rlMailNum = null;

    /// <summary>
    /// 邮件数
    /// </summary>
    [SerializeField]
    private Text mMailNum = null;

    /// <summary>
    /// 点击音效
    /// </summary>
    [SerializeField]
    private AudioClip mClickClip = null;

    /// <summary>
    /// 所属面板
    /// </summary>
    private BaseLTPanel mParentPanel;

    protected override void Awake() {
        // Looked up once here and may be null when no ancestor has a BaseLTPanel; UpdateResult
        // checks for that.
        mParentPanel = GetComponentInParent<BaseLTPanel>();
        if(mType == LTFuncType.邮箱功能) {
            // The listener is added before the count request is sent, so any count event raised
            // from then on reaches OnEmailChanged and updates the badge.
            GameEventDispatcher.addListener("OnMailCountChangeEvent", OnEmailChanged);
            AldeniaManager.instance.aldeniaSDK.GetNeverReadMailNum();
        }
        if(mType != LTFuncType.无) {
            // For any type other than 无, listeners set in the Inspector are dropped, so a click
            // runs only the handlers added below; with 无 those listeners stay and only the sound
            // is added.
            this.onClick.RemoveAllListeners();
        }
        // Added before the type-specific handler, so the sound plays first on each click.
        this.onClick.AddListener(DealNormal);

        // Types without a case here, including 无, get only the click sound.
        switch(mType) {
            case LTFuncType.修改昵称:
                this.onClick.AddListener(OnUpdateNickname);
                break;
            case LTFuncType.兑换码功能:
                this.onClick.AddListener(OnCommitCDKey);
                break;
            case LTFuncType.邮箱功能:
                this.onClick.AddListener(OnShowMail);
                break;
            case LTFuncType.打开客服:
                this.onClick.AddListener(ShowKefu);
                break;
        }

    }

    /// <summary>
    /// Only the mail type subscribed in Awake, so only it unsubscribes, passing the same handler it
    /// registered.
    /// </summary>
    protected override void OnDestroy() {
        if(mType == LTFuncType.邮箱功能) {
            GameEventDispatcher.removeListener("OnMailCountChangeEvent", OnEmailChanged);
        }
    }

    /// <summary>
    /// 修改昵称
    /// </summary>
    private void OnUpdateNickname() {
        string nickName = "";
        nickName = mInput.text;
        Log.d(nickName);
        //发送请求更改昵称
        if (!string.IsNullOrEmpty(nickName)) {
            // Success or failure arrives later through UpdateResult.
            AldeniaManager.instance.aldeniaSDK.UpdateNickName(nickName, "",UpdateResult);
        } else {
            // Empty input never reaches the SDK; the user gets a tip instead.
            UIManager.instance.showAlertTip("昵称不能为空");
        }
    }

    /// <summary>
    /// 昵称修改结果
    /// </summary>
    private void UpdateResult(bool result) {
        // The panel's result code is set whether or not the change worked (1 for success, 0 for
        // failure), but only success finishes the panel and shows a tip; a failure shows nothing
        // here.
        if (mParentPanel != null) {
            mParentPanel._SetResultCode(result ? 1 : 0);
        }
        if (result) {
            if (mParentPanel != null) {
                mParentPanel.finish(true);
            }
            UIManager.instance.showAlertTip("昵称修改成功");
        }
    }

    /// <summary>
    /// 提交兑换码
    /// </summary>
    private void OnCommitCDKey() {
        string cdkey = "";
        cdkey = mInput.text;
        Log.d(cdkey);
        //发送请求
        if (!string.IsNullOrEmpty(cdkey)) {
            // No result callback is passed here, unlike the nickname request.
            AldeniaManager.instance.aldeniaSDK.getCDKeyData(cdkey);
        } else {
            UIManager.instance.showAlertTip("兑换码内容不能为空");
        }
        
    }

    //邮箱按钮
    private void OnShowMail() {
        AldeniaManager.instance.aldeniaSDK.showMailDialogT("normal");
    }

    /// <summary>
    /// 邮箱数改变
    /// </summary>
    private void OnEmailChanged(object sender ,GameEvent evt) {
        // The cast assumes every event on this channel is an OnMailCountChangeEvent. A count of 3
        // shows the badge with the text "3", while 0 or less hides it.
        OnMailCountChangeEvent mailEvt = (OnMailCountChangeEvent)evt;
        if (mailEvt.curCount > 0) {
            rlMailNum.gameObject.SetActive(true);
            mMailNum.text = mailEvt.curCount.ToString();
        } else {
            rlMailNum.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 打开客服
    /// </summary>
    private void ShowKefu() {
        AldeniaManager.instance.aldeniaSDK.openKefu();
    }

    /// <summary>
    /// 播放按钮点击音效
    /// </summary>
    private void DealNormal() {
        PlayClickSound();
    }

    /// <summary>
    /// 播放点击音效
    /// </summary>
    private void PlayClickSound() {
        // Without a clip the click is silent; the clip plays at the world origin.
        if(mClickClip != null) {
            AudioSource.PlayClipAtPoint(mClickClip, Vector3.zero);
        }
    }

}
