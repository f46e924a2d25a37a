using UnityEngine;

/// <summary>
/// 可拾取物（金币等）。开启磁铁后飞向目标，到达即被收走并还给 SpawnManager
/// </summary>
public class PickupSpawn : MonoBehaviour
{
    public CoinFlyEffect coinFlyEffect;

    /// <summary> 开始被磁铁吸 </summary>
    public bool startMagnet;

    public float magnetSpeed = 20f;

    /// <summary> 是否掉落物（敌人、Boss 掉的） </summary>
    public bool isDrop;

    public bool isCollected;

    private Transform magnetTarget;

    void Awake()
    {
        if (coinFlyEffect == null)
        {
            GameObject effect = new GameObject("CoinFlyEffect");
            effect.transform.parent = transform;
            effect.transform.localPosition = Vector3.zero;
            coinFlyEffect = effect.AddComponent<CoinFlyEffect>();
            effect.SetActive(false);
        }
    }

    /// <summary>
    /// 重置；magnetTarget 为空时磁铁吸向 GroundManager 的跑者
    /// </summary>
    public void Init(bool isDrop, Transform magnetTarget = null)
    {
        this.isDrop = isDrop;
        this.magnetTarget = magnetTarget;
        startMagnet = false;
        isCollected = false;
    }

    void Update()
    {
        if (!startMagnet || isCollected)
            return;
        Transform target = magnetTarget;
        if (target == null && GroundManager.instance != null)
            target = GroundManager.instance.target;
        if (target == null)
            return;
        transform.position = Vector3.MoveTowards(transform.position, target.position, magnetSpeed * Time.deltaTime);
        if ((transform.position - target.position).sqrMagnitude < 0.25f)
            Collect();
    }

    /// <summary>
    /// 被收走：还给对象池
    /// </summary>
    public void Collect()
    {
        if (isCollected)
            return;
        isCollected = true;
        SpawnManager.Instance.PutbackSpawnObject(gameObject);
    }
}
