using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏中的目标面板：与 NPC 的距离、剩余时间。离开游戏前 getCollectionOnGame 把本局收集的金币存入背包
/// </summary>
public class GameRunTargetUI : MonoBehaviour
{
    public Text distanceText;
    public Text timeText;

    private int leftDistance;
    private float leftTime;
    private bool isTimeOver = false;

    public int LeftDistance { get { return leftDistance; } }
    public bool IsTimeOver { get { return isTimeOver; } }

    /// <summary>
    /// 本局收集的金币加到背包，再清零，重复调用不会多加
    /// </summary>
    public static void getCollectionOnGame()
    {
        int coin = GameDataManager.getVali(G_DataType.COIN);
        if (coin > 0)
        {
            ItemManager.instance.AddItem((int)ItemID.Coin, coin);
            GameDataManager.setVal(G_DataType.COIN, 0);
        }
    }

    public void RefreshLeftAsNPCDistance(int distance)
    {
        leftDistance = Mathf.Max(0, distance);
        if (distanceText != null)
            distanceText.text = leftDistance + "米";
    }

    /// <summary>
    /// 剩余 time 秒；为 0 时时间到
    /// </summary>
    public void GameTimeOver(float time)
    {
        leftTime = Mathf.Max(0, time);
        isTimeOver = leftTime <= 0;
        if (timeText != null)
            timeText.text = Mathf.CeilToInt(leftTime).ToString();
        if (isTimeOver && GameControl.instance != null)
            GameControl.instance.LevelOver();
    }
}
