/*
 * Runs the revive offer shown when a run ends. OnEnable shows the run score, asks RankManager for
 * a detail line that arrives later through SetDetail, and sets the upgrade badge and mask from the
 * current role's level. A play counter kept in PlayerPrefs decides, in updateBtnEffectAndTip,
 * which of the upgrade and revive groups becomes the guide target. Close leads to the level result
 * or the game-over panel, upgrade opens the in-game upgrade, and revive logs a pay intent before
 * requesting a paid revive.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ResurrectUI : MonoBehaviour {

    public Text detailLabel;

    public Text tipLabel;

    public GameObject upgradeNumObj;

    public GameObject upgradeMask;

    public GameObject upgradeGroup;

    public GameObject resurrentGroup;

    public GameObject closeGroup;

    public GameObject xiaobai;

    public Image missionType;

    public Image targetName;

    public Text leftDistance;

    public Text scoreLabel;

    public GameObject randomMissionInfo;

    /// <summary>
    /// Endless-mode value, read on every enable; OnClose passes whether it equals 3 to the reward
    /// calculation.
    /// </summary>
    private int m_endless;

    public AudioClip scoreAudio;

    /// <summary>
    /// Maps the elapsed share of the score sound (0 to 1) to the share of the final score shown,
    /// clamped to 0..1.
    /// </summary>
    public AnimationCurve aniCurve;

    void Awake()
    {
        // Paired with the removal in OnDestroy, so role upgrades are heard even while the panel is
        // inactive.
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnRoleUpgradeEvent);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnRoleUpgradeEvent);
    }

    /// <summary>
    /// Type 0 reads the stored play count. A count of 0 picks nothing, and 1 to 3 pick the revive
    /// group. Above 3 it picks either group at random below role level 5, and the revive group
    /// otherwise. The count then rises by one. Type 1 always picks the revive group and does not
    /// count; any other type only stops coroutines.
    /// </summary>
    public void updateBtnEffectAndTip(int type = 0)
    {
        int newlevel = BRAREDORInterface.instance.GetRoleLevel(RoleManager.instance.curRoleID);

        // Stops every coroutine on this component, ShowAniScore included, which cuts nothing short
        // because that coroutine calls this as its last step.
        StopAllCoroutines();

        if (type == 0)
        {
            if (getPlayCount > 0 && getPlayCount <= 3)
            {
                upgradeGroup.transform.localScale = Vector3.one;
                StartCoroutine("ShowGuideButton", resurrentGroup);
            }
            else if (getPlayCount > 3)
            {
                if (newlevel < 5)
                {
                    // The int overload excludes the upper bound, so ss is 0 or 1 with even odds.
                    int ss = Random.Range(0, 2);//随机显示加红光升级还是免费复活
                    if (ss == 0)
                    {
                        resurrentGroup.transform.localScale = Vector3.one;
                        StartCoroutine("ShowGuideButton", upgradeGroup);
                    }
                    else
                    {
                        upgradeGroup.transform.localScale = Vector3.one;
                        StartCoroutine("ShowGuideButton", resurrentGroup);
                    }
                }
                else
                {
                    upgradeGroup.transform.localScale = Vector3.one;
                    StartCoroutine("ShowGuideButton", resurrentGroup);
                }
            }
            // Incremented after the choice, so on a fresh install the first call picks nothing and
            // leaves the count at 1.
            getPlayCount += 1;
        }
        else if (type == 1)
        {
            upgradeGroup.transform.localScale = Vector3.one;
            StartCoroutine("ShowGuideButton", resurrentGroup);
        }
    }

    IEnumerator ShowGuideButton(GameObject btn)
    {
        for (int i = 0; i < flashNum; i++)
        {
            yield return new WaitForSeconds(0.35f);

            yield return new WaitForSeconds(0.35f);
        }
        yield return 1;
    }

    int flashNum = 100;

    void OnEnable()
    {
        m_endless = GameDataManager.getVali(G_DataType.KEY_ENDLESSMODE);

        resurrentGroup.transform.localScale = Vector3.one;
        upgradeGroup.transform.localScale = Vector3.one;
        updateBtnEffectAndTip();

        int curID = RoleManager.instance.curRoleID;

        scoreLabel.text = BRAREDORInterface.instance.GetPlayerRunScore().ToString();

        UpdateMissionInfo();

        ShowBuyOrUpgradeButton();
    }

    public void UpdateMissionInfo()
    {
        xiaobai.SetActive(false);
        randomMissionInfo.SetActive(false);

        ImageUtil.SetSprite(missionType, "renwumubiao_3");
        // The detail label is set only when RankManager invokes SetDetail.
        RankManager.instance.HandlePlayerScoreOnDie(SetDetail);
    }

    /// <summary>
    /// Time advances in steps of 6% of the clip length, so 17 label updates run (at 0, 0.06, …
    /// 0.96) before the exact score is written; with a score of 1000 and a curve value of 0.5 the
    /// label reads 500. It then shows the three groups and runs the type-0 choice, which also
    /// counts a play.
    /// </summary>
    IEnumerator ShowAniScore()
    {
        int targetScore = BRAREDORInterface.instance.GetPlayerRunScore();

        float audioLength = scoreAudio.length;

        float time = 0;

        float curScore = 0;

        while (time < audioLength)
        {
            curScore = Mathf.Clamp01(aniCurve.Evaluate(time/audioLength));

            scoreLabel.text = Mathf.FloorToInt(targetScore * curScore).ToString();

            time += audioLength * 0.06f;

            yield return new WaitForSeconds(audioLength * 0.06f);
        }
        
        scoreLabel.text = targetScore.ToString();

        upgradeGroup.SetActive(true);
        resurrentGroup.SetActive(true);
        closeGroup.SetActive(true);

        updateBtnEffectAndTip(0);
    }

    void Update()
    {

    }

    void SetDetail(string info)
    {
        Debug.Log("ResurrectUI:  setDeatil : " + info);
        detailLabel.text = info;
    }

    void ShowBuyOrUpgradeButton()
    {
        int curID = RoleManager.instance.curRoleID;

        bool isUnlock = BRAREDORInterface.instance.IsRoleUnlock(curID);

        int roleLevel = BRAREDORInterface.instance.GetRoleLevel(curID);
        if (roleLevel < 5)
        {
            // Shows the levels left to 5, so level 3 reads "2". The badge is hidden for a locked
            // role or at level 5 and above, so its text is only written when it can show.
            upgradeNumObj.transform.FindChild("num").GetComponent<Text>().text = (5 - roleLevel).ToString();
        }
        upgradeNumObj.SetActive(isUnlock && roleLevel < 5);

        // Shows only for role ID 100 at level 1; while it is up OnClose returns at once and the
        // next OnUpgrade clears it.
        if (curID == 100 && roleLevel == 1)
        {
            upgradeMask.SetActive(true);
        }
        else
        {
            upgradeMask.SetActive(false);
        }
    }


    private int getPlayCount
    {
        set { PlayerPrefs.SetInt("PlayGameCount_reg", value); }
        get { return PlayerPrefs.GetInt("PlayGameCount_reg", 0); }
    }

    void OnClose()
    {
        if (upgradeMask.activeSelf)
        {
            return;
        }
        
        UIManager.instance.HidePanel("ResurrectPanel", false);
        UIManager.instance.HidePanel("GameRunPanel", false);

        GameRunUI.instance.ShowTargetPanel(false);

        // A non-negative level index takes the level-mode path: the failure is recorded for the
        // stored point, its target point feeds the reward, and the result panel opens.
        if (GameDataManager.getVali(G_DataType.KEY_MODELLEVEL) >= 0)
        {
            int pointId = GameDataManager.getVali(G_DataType.KEY_POINTLEVEL);

            ChallengeFailedResultMessage message = ModelLevelManager.instance.challengeFailed(pointId);

            GameOverMessage message2 = ModelLevelManager.instance.gameOverAndGetReward(message.targetPoint, m_endless == 3, true);

            GameRunUI.instance.ShowTargetPanel(false);
            UI_ModelLevelResultPanel.Show(message2, -1);
        }
        else
        {
            UIManager.instance.ShowPanel("GameOverPanel", 0);
        }
    }

    void OnUpgrade()
    {
        // The mask state is passed before it is cleared; when the mask was up, the button choice
        // is skipped, otherwise it runs as type 0 and counts a play.
        UpgradeInGame.Show(RoleManager.instance.curRoleID, upgradeMask.activeSelf);

        if (upgradeMask.activeSelf)
        {
            upgradeMask.SetActive(false);
            return;
        }

        updateBtnEffectAndTip();
    }

    void OnResurrection()
    {
        LogSender.SaveIntentPayInfo(PayReason.PayResurrection, 800, RoleManager.instance.curRoleID, 8, PayPos.ResurrectPanel);
        BRAREDORInterface.instance.PayPlayerResurrection(false);
    }

    public void OnRoleUpgradeEvent(object sender, GameEvent evt)
    {
        // Hard cast, so any other event type throws InvalidCastException; only role items matching
        // the current role refresh the badge.
        ItemUpgradeEvent e = (ItemUpgradeEvent)evt;
        Item upItem = ItemManager.instance.GetItem(e.itemId);
        if (upItem.tag == "role")
        {
            if (RoleManager.instance.curRoleID == upItem.itemId)
            {
                ShowBuyOrUpgradeButton();
            }
        }
    }


}
