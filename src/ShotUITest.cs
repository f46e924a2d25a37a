using UnityEngine;

/// <summary>
/// 捕鱼子弹的测试界面：在检视面板里设炮弹配置，代替GameRunUI.m_fishUI。
/// ShotManager找到它时就用它（AddTestData加上，RemoveTestData去掉）
/// </summary>
public class ShotUITest : MonoBehaviour
{
    public static ShotUITest instance;

    public int bulletType = (int)ShotType.导弹;
    public int bulletNumber = 1;
    public float bulletSpeed = 20f;
    public float bulletInterval = 0.5f;
    [HowinInspectorLabel("能否开炮")]
    public bool enableShoot = true;

    private int catchCount = 0;

    public int CatchCount { get { return catchCount; } }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public int game_getBulletType() { return bulletType; }
    public int game_getBulletNumber() { return bulletNumber; }
    public float game_getBulletSpeed() { return bulletSpeed; }
    public float game_getBulletInterval() { return bulletInterval; }

    public bool game_isEnableShoot()
    {
        return enableShoot;
    }

    /// <summary>
    /// 测试时只记数并打印，不加金币
    /// </summary>
    public void game_catchFish(int fishId, Vector3 worldPos, int coin)
    {
        catchCount++;
        HowinLog.Log("catch fish " + fishId + " at " + worldPos + " coin " + coin);
    }
}
