using UnityEngine;

/// <summary>
/// 猫 Boss：被扔来的敌人砸中掉血，血量为 0 时离场并记一次击杀
/// </summary>
public class CatBoss : MonoBehaviour
{
    [HowinInspectorLabel("生命")]
    public int life = 5;
    [HowinInspectorLabel("击杀得分")]
    public int killScore = 200;

    private int lifeCurr;

    public int LifeCurr
    {
        get { return lifeCurr; }
    }

    void OnEnable()
    {
        lifeCurr = life;
    }

    public void OnHurt()
    {
        if (lifeCurr <= 0)
            return;
        lifeCurr--;
        if (lifeCurr <= 0)
        {
            GameDataManager.addVal(G_DataType.Kill_NPC, 1);
            DynamicData.RunScore += killScore;
            gameObject.SetActive(false);
        }
    }
}
