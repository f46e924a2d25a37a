using UnityEngine;

/// <summary>
/// 主角攻击 Boss 的一段时间：期间镜头对准 Boss，BossControl 知道主角在攻击
/// </summary>
public class PlayerAttackBossControl : MonoBehaviour
{
    public static PlayerAttackBossControl instance;

    [HowinInspectorLabel("攻击时长")]
    public float attackTime = 3f;

    private bool isAttack = false;
    private float attackTimeCurr = 0f;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public bool IsAttack()
    {
        return isAttack;
    }

    public void StopAttack()
    {
        isAttack = false;
        attackTimeCurr = 0;
        if (BossControl.instance != null)
            BossControl.instance.SetPlayerAttack(false);
    }

    void Update()
    {
        if (!isAttack || Master.GameState != GameState.Running)
            return;
        attackTimeCurr -= Time.deltaTime;
        if (attackTimeCurr <= 0 || BossControl.instance == null)
            StopAttack();
    }
}
