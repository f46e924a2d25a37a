using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 游戏中的界面：目标面板与敌人标记、可点击的物品、白屏/黑屏/水花、道具、拖尾、金币、连击、红包
/// </summary>
public class GameRunUI : MonoBehaviour
{
    public static GameRunUI instance;

    public GameRunFishUI m_fishUI;
    public GameRunTargetUI m_targetUI;

    public GameObject targetPanel;
    public GameObject enemyMark;
    public Text enemyDistanceText;
    public GameObject blankView;
    public GameObject blackView;
    public GameObject waterView;
    public GameObject propPanel;
    public Image propIcon;
    public GameObject trail;
    public Text coinText;
    public GameObject comboPanel;
    public Text comboText;
    public Text redPaperText;

    private Dictionary<int, float> clickItems = new Dictionary<int, float>();
    private Dictionary<GameObject, float> viewTimes = new Dictionary<GameObject, float>();
    private int clickCount = 0;

    public int ClickCount { get { return clickCount; } }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    void Update()
    {
        UpdateClickItems();
        UpdateViews();
    }

    public void ShowTargetPanel(bool isShow)
    {
        if (targetPanel != null)
            targetPanel.SetActive(isShow);
    }

    public void SetEnemyShow(bool isShow)
    {
        if (enemyMark != null)
            enemyMark.SetActive(isShow);
    }

    /// <summary>
    /// 在屏幕上敌人所在处显示标记和距离
    /// </summary>
    public void ShowTargetEnemy(Vector3 enemyPosition, int distance)
    {
        if (enemyMark != null && Camera.main != null)
            enemyMark.transform.position = Camera.main.WorldToScreenPoint(enemyPosition);
        ShowTargetEnemy(distance);
    }

    public void ShowTargetEnemy(int distance)
    {
        SetEnemyShow(true);
        if (enemyDistanceText != null)
            enemyDistanceText.text = distance + "米";
        if (m_targetUI != null)
            m_targetUI.RefreshLeftAsNPCDistance(distance);
    }

    /// <summary>
    /// 出现一个可点击的物品，lifeTime 秒后消失
    /// </summary>
    public void CreateClick(Vector3 createPosition, int id, float lifeTime)
    {
        clickItems[id] = lifeTime;
    }

    public void ClickTheItem(int id)
    {
        if (clickItems.Remove(id))
            clickCount++;
    }

    void UpdateClickItems()
    {
        if (clickItems.Count == 0)
            return;
        List<int> ids = new List<int>(clickItems.Keys);
        foreach (int id in ids)
        {
            clickItems[id] -= Time.deltaTime;
            if (clickItems[id] <= 0)
                clickItems.Remove(id);
        }
    }

    void ShowView(GameObject view, float time)
    {
        if (view == null)
            return;
        view.SetActive(true);
        viewTimes[view] = time;
    }

    void UpdateViews()
    {
        if (viewTimes.Count == 0)
            return;
        List<GameObject> views = new List<GameObject>(viewTimes.Keys);
        foreach (GameObject view in views)
        {
            viewTimes[view] -= Time.deltaTime;
            if (viewTimes[view] <= 0)
            {
                viewTimes.Remove(view);
                if (view != null)
                    view.SetActive(false);
            }
        }
    }

    public void ShowBlankView(float time) { ShowView(blankView, time); }
    public void ShowBlackView(float time) { ShowView(blackView, time); }
    public void ShowWaterAnima(float time) { ShowView(waterView, time); }

    public void HideProp()
    {
        if (propPanel != null)
            propPanel.SetActive(false);
    }

    public void SetPropInfo(string spriteName)
    {
        if (propPanel != null)
            propPanel.SetActive(true);
        if (propIcon != null)
            propIcon.sprite = Resources.Load<Sprite>("UI/Prop/" + spriteName);
    }

    public void SetTrail(Vector3 position, int trailId)
    {
        if (trail == null)
            return;
        trail.SetActive(true);
        trail.transform.position = position;
        trail.name = "Trail_" + trailId;
    }

    public void RefreshCollectCoin()
    {
        if (coinText != null)
            coinText.text = GameDataManager.getVali(G_DataType.COIN).ToString();
    }

    /// <summary>
    /// 显示连击：count 次，每次奖励 reward 个 rewardType
    /// </summary>
    public void ShowCombo(ComboType comboType, RewardType rewardType, int count, int reward)
    {
        if (comboPanel != null)
            comboPanel.SetActive(true);
        if (comboText != null)
            comboText.text = comboType + " x" + count + " +" + (count * reward);
    }

    public void refreshRedPaper()
    {
        if (redPaperText != null)
            redPaperText.text = GameDataManager.getVali(G_DataType.DistanceRedPaperCurrent).ToString();
    }
}
