using UnityEngine;

/// <summary>
/// 推拉变焦：StartFx 让跟随距离在 smoothTime 内从 startDistance 平滑到 targetDistance，
/// 视野角随之变化，使距离 startDistance 处的画面宽度不变；StopFx 平滑回到起始距离
/// </summary>
public class CameraDollyZoomFx : MonoBehaviour
{
    public float baseFieldOfView = 60f;

    private float startDistance;

    private float targetDistance;

    private float smoothTime;

    private float velocity;

    private float distance;

    private bool active;

    private bool stopping;

    public bool FxActive { get { return active; } }

    public bool FxStopping { get { return stopping; } }

    public float DzDistance { get { return distance; } }

    /// <summary> 当前视野角 </summary>
    public float FieldOfView
    {
        get
        {
            if (distance <= 0f)
                return baseFieldOfView;
            float width = 2f * startDistance * Mathf.Tan(baseFieldOfView * 0.5f * Mathf.Deg2Rad);
            return 2f * Mathf.Atan(width / (2f * distance)) * Mathf.Rad2Deg;
        }
    }

    public void StartFx(float startDistance, float targetDistance, float smoothTime)
    {
        this.startDistance = startDistance;
        this.targetDistance = targetDistance;
        this.smoothTime = smoothTime;
        if (!active && !stopping)
            distance = startDistance;
        velocity = 0f;
        active = true;
        stopping = false;
    }

    public void StopFx()
    {
        if (!active)
            return;
        active = false;
        stopping = true;
        velocity = 0f;
    }

    public void ResetFx()
    {
        active = false;
        stopping = false;
        velocity = 0f;
        distance = startDistance;
    }

    void Update()
    {
        if (active)
        {
            distance = Mathf.SmoothDamp(distance, targetDistance, ref velocity, smoothTime);
        }
        else if (stopping)
        {
            distance = Mathf.SmoothDamp(distance, startDistance, ref velocity, smoothTime);
            if (Mathf.Abs(distance - startDistance) < 0.01f)
            {
                distance = startDistance;
                stopping = false;
            }
        }
    }
}
