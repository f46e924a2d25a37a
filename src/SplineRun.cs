using UnityEngine;

/// <summary>
/// 样条跑步：沿 SplineController 走完 Duration 秒，走完回到跑道
/// </summary>
public class SplineRun : CharacterState
{
    public float jumpHeight = 0f;
    public SplineTrackInfo trackInfo = new SplineTrackInfo();

    private SplineController spline;
    private float splineTime = 0f;

    public SplineController Spline
    {
        get { return spline; }
    }

    public void SetSpline(SplineController controller)
    {
        spline = controller;
        splineTime = 0f;
        trackInfo.wayPointIndex = 0;
        trackInfo.deltaDistance = 0;
    }

    public override void Move()
    {
        if (spline == null || spline.Duration <= 0)
        {
            EndSpline();
            return;
        }
        splineTime += Time.deltaTime * speedMultiplier;
        float percent = Mathf.Clamp01(splineTime / spline.Duration);
        Vector3 pos = spline.getPoint(percent);
        Self.rotation = spline.getQuaternion(percent);
        Self.position = pos + Self.up * jumpHeight;
        UpdateTrackInfo(pos, percent);
        if (percent >= 1f)
            EndSpline();
    }

    void UpdateTrackInfo(Vector3 pos, float percent)
    {
        Transform[] nodes = spline.mTransforms;
        if (nodes == null || nodes.Length == 0)
            return;
        int ind = Mathf.Min(Mathf.FloorToInt(percent * (nodes.Length - 1)), nodes.Length - 1);
        trackInfo.wayPointIndex = ind;
        trackInfo.deltaDistance = Vector3.Distance(nodes[ind].position, pos);
    }

    public override Vector3 GetMoveDirect()
    {
        return Self.forward;
    }

    void EndSpline()
    {
        spline = null;
        PlayerControl player = GetComponent<PlayerControl>();
        if (player != null)
            player.EndSplineRun();
    }
}
