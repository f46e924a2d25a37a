/*
 * Holds the inspector limits for endless-mode diamond drops and rolls whether a drop happens.
 * EndlessAddDiamond reads the diamonds already gathered this run. It stops once the per-run cap is
 * reached, or once today's stored total plus this run would reach the daily cap. Otherwise it adds
 * DiamondCountOnce with a GetDiamondRate percent chance.
 */
using UnityEngine;

public class EndlessManager : UnitySingleton<EndlessManager> {

    /// <summary>
    /// 获取无尽模式钻石概率
    /// </summary>
    [HowinInspectorLabel("钻石掉落概率")]
    public float GetDiamondRate = 30;

    /// <summary>
    /// 每次掉落游戏出钻石
    /// </summary>
    [HowinInspectorLabel("每次掉落钻石格数")]
    public int DiamondCountOnce = 2;

    /// <summary>
    /// 每次游戏能获得的钻石总数
    /// </summary>
    [HowinInspectorLabel("一次游戏掉落钻石总数")]
    public int DiamondTotalCountOnceGame = 6;

    /// <summary>
    /// 一天未洗的钻石总数
    /// </summary>
    [HowinInspectorLabel("一天掉落钻石总数")]
    public int DiamondTotalCountOneday = 12;


    public int diamondTodayCount
    {
        get
        {
            // Today's count is stored under a fixed key, and the endless result screen adds each
            // run's diamonds to it.
            return PlayerUtils.GetInt("EndlessManager_diamondTodayCount", 0);
        }
        set
        {
            PlayerUtils.Save("EndlessManager_diamondTodayCount", value);
        }
    }

    public void EndlessAddDiamond()
    {
        int tDiamondCountInGame = GameDataManager.getVali(G_DataType.DIAMOND_COUNT_ENDLESS, false);

        if (tDiamondCountInGame >= DiamondTotalCountOnceGame || diamondTodayCount + tDiamondCountInGame >= DiamondTotalCountOneday)
        {
            if(tDiamondCountInGame >= DiamondTotalCountOnceGame) Debug.Log("tDiamondCountInGame >= DiamondTotalCountOnceGame");
            if(diamondTodayCount >= DiamondTotalCountOneday) Debug.Log("diamondTodayCount >= DiamondTotalCountOneday");
            return;
        }
        // Random.Range with int arguments yields 0 to 99, so with a rate of 30 a drop happens for
        // 31 of the 100 values.
        float tRadom = Random.Range(0, 100);
        Debug.Log("Rate---------:" + tRadom);
        if (tRadom <= GetDiamondRate)
        {
            GameDataManager.addVal(G_DataType.DIAMOND_COUNT_ENDLESS, DiamondCountOnce);
        }
    }

    public bool IsCanGetDiamond()
    {
        return true;
    }
}
