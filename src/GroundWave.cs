using UnityEngine;

/// <summary>
/// 路面随离镜头的距离上下起伏（水面效果）
/// </summary>
public class GroundWave : MonoBehaviour
{
    public float amplitude = 0.1f;

    public float frequency = 1.5f;

    /// <summary> 每米相位变化 </summary>
    public float waveLength = 0.2f;

    private Camera mainCamera;

    private Vector3 basePosition;

    public void SetMainCamera(Camera camera)
    {
        mainCamera = camera;
        basePosition = transform.localPosition;
    }

    void Update()
    {
        if (mainCamera == null)
            return;
        float distance = Vector3.Distance(mainCamera.transform.position, transform.position);
        float offset = amplitude * Mathf.Sin(Time.time * frequency + distance * waveLength);
        transform.localPosition = basePosition + Vector3.up * offset;
    }
}
