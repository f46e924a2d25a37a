using UnityEngine;

/// <summary>
/// 捕鱼玩法的界面数据：当前炮弹配置，开炮花费金币，捕到鱼得金币
/// </summary>
public class GameRunFishUI : MonoBehaviour
{
    public int bulletType = (int)ShotType.导弹;
    public int bulletNumber = 1;
    public float bulletSpeed = 20f;
    public float bulletInterval = 0.5f;
    [HowinInspectorLabel("每炮花费金币")]
    public int shotCost = 1;

    private int catchCount = 0;

    public int CatchCount { get { return catchCount; } }

    public int game_getBulletType() { return bulletType; }
    public int game_getBulletNumber() { return bulletNumber; }
    public float game_getBulletSpeed() { return bulletSpeed; }
    public float game_getBulletInterval() { return bulletInterval; }

    /// <summary>
    /// 金币够一炮的花费才能开炮
    /// </summary>
    public bool game_isEnableShoot()
    {
        return GameDataManager.getVali(G_DataType.COIN) >= shotCost;
    }

    public bool game_catchFish(int fishId, int coin)
    {
        catchCount++;
        GameDataManager.addVal(G_DataType.COIN, coin);
        return true;
    }

    public bool game_catchFish(int fishId, Vector3 screenPos, int coin)
    {
        return game_catchFish(fishId, coin);
    }
}
