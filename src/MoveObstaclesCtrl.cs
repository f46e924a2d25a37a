/*
 * Moves an obstacle along waypoints taken from its nearest ancestor RoadLine, and launches it into
 * an arc when its trigger is hit. OnEnable resets pose, animation and flags, then picks the
 * nearest waypoint ahead. LateUpdate moves the obstacle only while it is visible and within
 * ActiveDistance of the boat. It ends each flight after one second by calling OnEnable again.
 */
using UnityEngine;

public class MoveObstaclesCtrl : MonoBehaviour
{
    public float speed = 5f;
    public float flySpeed = 40f;

    public bool direct = true;
    public float ActiveDistance = 50f;

    public float ActiveDumplinJumpDistance = 30f;
    public GameObject waterSplash;

    private Transform[] scenePoints;

    private Transform target;

    private int targetId;

    private float shift;

    public Transform child;
    private Transform Self;

    private Vector3 orignalPos;

    private float speedAcc = 2f;


    private Animation ani;
    private Transform boat;

    private float dis;

    private float flyTime;
    private bool Enabled = true;
    private GameObject splash;

    public float sqrDistance;

    private bool jump;

    private void Awake()
    {
        if (GameControl.instance != null)
            boat = GameControl.instance.rowingBoatControl.transform;

        child = transform.GetChild(0);
        orignalPos = child.localPosition;
    }

    private void OnEnable()
    {
        this.Self = transform;
        transform.localPosition = Vector3.zero;
        fly = false;
        flyTime = 0;
        jump = false;
        speedAcc = 1;
        child.localPosition = orignalPos;
        scenePoints = GetScenePointsInParent();
        if (scenePoints == null)
            return;
        splash = null;
        targetId = GetNearestPoint(scenePoints);
        target = scenePoints[targetId];
        ani = child.GetComponent<Animation>();
        // Sampling frame zero of the fly clip and then stopping sets the model to the start of
        // that clip before idle plays.
        if (ani["fly"] != null)
        {
            ani["fly"].time = 0;
            ani.Play("fly");
            ani.Sample();
            ani.Stop();
        }
        ani.Play("idle");
    }

    private Transform[] GetScenePointsInParent()
    {
        int inc = 0;
        var parent = transform.parent;
        if (parent == null)
            return null;
        // Climbs at most ten ancestors. If no RoadLine is among them, the result is null and
        // OnEnable returns before choosing a target.
        while (inc < 10)
        {
            if (parent.GetComponent<RoadLine>() != null)
                return parent.GetComponent<RoadLine>().ScenesPoint.Points;
            parent = parent.parent;
            inc++;
        }
        return null;
    }

    private int GetNearestPoint(Transform[] points)
    {
        // Only points in front of the obstacle, where the dot product with forward is positive,
        // can win. If none qualify, the index stays 0.
        float minDis = 2.8633117e+08f;
        Transform nearest = null;
        float tDis;
        int result = 0;
        for (int i = 0; i < points.Length; i++)
        {
            tDis = Vector3.Distance(transform.position, points[i].position);
            if (minDis > tDis)
                if (Vector3.Dot(points[i].position - transform.position, transform.forward) > 0.0f)
                {
                    minDis = tDis;
                    nearest = points[i];
                    result = i;
                }

        }
        return result;
    }

    private bool fly;

    private void LateUpdate()
    {
        if (!Enabled || boat == null || target == null)
            return;
        // Squared distances avoid a square root. With ActiveDistance 50, the boat must be within
        // 2500 squared units, which is 50 units.
        sqrDistance = (boat.position - Self.position).sqrMagnitude;
        if (sqrDistance > ActiveDistance * ActiveDistance)
            return;
        if (sqrDistance < ActiveDumplinJumpDistance * ActiveDumplinJumpDistance && !jump)
        {
            jump = true;
        }
        Vector3 velocity = target.position - transform.position;
        if (fly)
        {
            ani.Play("fly");
            flyTime += Time.deltaTime;
            // Each frame moves along world -forward plus an upward term of upSpeed minus flyTime
            // times gravity. With 0.4 and 1, the climb turns into a fall at 0.4 seconds.
            Self.Translate((Self.InverseTransformDirection(-transform.forward).normalized + Vector3.up * upSpeed + Vector3.down * flyTime * gravity) * Time.deltaTime * flySpeed);
            // One splash is spawned once the model drops below the target's height after 0.2
            // seconds of flight.
            if (child.position.y - target.position.y < 0 && flyTime > 0.2f && splash == null && waterSplash != null)
            {
                splash = GameObject.Instantiate(waterSplash, child.position, Quaternion.identity);
            }
            if (flyTime > 1 + 0)
                this.OnEnable();
            return;
        }
        dis = velocity.magnitude;
        // Within one unit the target advances: direct walks toward index 0, otherwise toward the
        // last index. At either end the target stays where it is.
        if (dis < 1)
        {
            if (targetId > 0 && direct)
            {
                targetId--;
                target = scenePoints[targetId];
            }
            else
            if (targetId < scenePoints.Length - 1 && !direct)
            {
                targetId++;
                target = scenePoints[targetId];
            }
        }
        else
            if (speed > 0)
            Self.rotation = Quaternion.LookRotation(velocity.normalized);

        if (jump)
        {
            if (ani["jump"] != null)
            {
                // Doubles the move speed while jumping, but only for models that have a jump clip.
                speedAcc = 2;
                ani.Play("jump");
            }
        }
        Self.Translate(Self.InverseTransformDirection(velocity.normalized) * Time.deltaTime * speed * speedAcc);
    }

    public float upSpeed = 0.4f;
    public float gravity = 1f;
    private void OnTriggerEnter(Collider hit)
    {
        // Objects on the Obstacle layer ignore hits. Anything else flies off and awards 50 points.
        if (gameObject.layer == LayerMask.NameToLayer("Obstacle"))
            return;
        fly = true;

        DynamicData.RunScore += 50;
        if (MusicManager.instance != null)
            MusicManager.instance.PlayDuck();
    }


    /// <summary>
    /// Visibility gates LateUpdate, so obstacles that no camera renders stop moving.
    /// </summary>
    private void OnBecameVisible()
    {
        this.Enabled = true;
    }

    private void OnBecameInvisible()
    {
        this.Enabled = false;
    }
}
