using UnityEngine;

/// <summary>
/// 划船：沿 GuidePoints 依次前进，到达一个点后转向下一个
/// </summary>
public class RowingBoatControl : MonoBehaviour
{
    private Transform[] guidePoints;
    public float speed = 10f;
    public float reachDistance = 1f;

    private int pointIndex = 0;

    public Transform[] GuidePoints
    {
        get { return guidePoints; }
        set { guidePoints = value; pointIndex = 0; }
    }

    public int PointIndex
    {
        get { return pointIndex; }
    }

    void Update()
    {
        if (Master.GameState != GameState.Running || guidePoints == null || pointIndex >= guidePoints.Length)
            return;
        Vector3 target = guidePoints[pointIndex].position;
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        Vector3 dir = target - transform.position;
        if (dir.sqrMagnitude > 0.0001f)
            transform.rotation = Quaternion.LookRotation(dir);
        if (Vector3.Distance(transform.position, target) <= reachDistance)
            pointIndex++;
    }
}
