using UnityEngine;

/// <summary>
/// 一颗捕鱼炮弹：朝前飞，飞出河道（左右超过半宽或低于河面）后回到 ShotManager 的池里
/// </summary>
public class ShotBase : MonoBehaviour
{
    [HowinInspectorLabel("并排间距")]
    public float gap = 1f;
    [HowinInspectorLabel("最远距离")]
    public float maxDistance = 200f;

    [HideInInspector]
    public ShotType Type = ShotType.空;
    [HideInInspector]
    public ShotClass ShotClass = ShotClass.空;
    [HideInInspector]
    public float Speed = 10f;
    [HideInInspector]
    public float RiverHalfWidth = 10f;
    [HideInInspector]
    public float RiverHeight = 0f;

    private Vector3 startLocalPos;
    private bool isStart = false;

    void OnEnable()
    {
        isStart = false;
    }

    void Update()
    {
        if (Master.GameState != GameState.Running)
            return;
        if (!isStart)
        {
            startLocalPos = transform.localPosition;
            isStart = true;
        }
        transform.position += transform.forward * Speed * Time.deltaTime;
        if (IsOutOfRiver())
            Recycle();
    }

    public bool IsOutOfRiver()
    {
        Vector3 local = transform.localPosition;
        return Mathf.Abs(local.x) > RiverHalfWidth
            || transform.position.y < RiverHeight
            || (local - startLocalPos).magnitude > maxDistance;
    }

    public void Recycle()
    {
        if (ShotManager.instance != null)
            ShotManager.instance.HidePoolShot(this);
        else
            gameObject.SetActive(false);
    }
}
