using UnityEngine;

/// <summary>
/// 金币飞出特效：从给定位置飞到拾取物所在处，flyTime 秒后隐藏
/// </summary>
public class CoinFlyEffect : MonoBehaviour
{
    public float flyTime = 0.5f;

    private Vector3 from;

    private float time;

    private bool flying;

    public bool IsFlying { get { return flying; } }

    public void ShowCoinEffect(Vector3 position)
    {
        from = position;
        time = 0f;
        flying = true;
        gameObject.SetActive(true);
        transform.position = position;
    }

    void Update()
    {
        if (!flying)
            return;
        time += Time.deltaTime;
        Vector3 to = transform.parent != null ? transform.parent.position : from;
        transform.position = Vector3.Lerp(from, to, time / flyTime);
        if (time >= flyTime)
        {
            flying = false;
            gameObject.SetActive(false);
        }
    }
}
