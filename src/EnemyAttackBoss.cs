/*
 * Throws an enemy in a timed arc to a landing point, then runs it along its track. When the player
 * touches it, it either flies at the boss and hurts it, or it is pooled and an obstacle event is
 * raised. Init must run first, as it sets the state, the arc gravity and the boss aim point.
 * Update acts only while the game is running, and it pools the enemy once it is behind the player
 * and farther away than ObstacleGroup.HideDistance.
 */
using UnityEngine;

/// <summary>
/// 投掷敌人
/// </summary>
public class EnemyAttackBoss : EnemyBase
{
    private const int State_Throw = 1;
    private const int State_Move = 2;
    private const int State_Attack = 3;
    public float flySpeed;
    public bool attackBoss;
    public Animation ani;       //动画组件

    //状态
    private int curState;

    //基础属性
    private EnemyTrackInfo enemyTrackIn;
    private float runSpeed;

    //投掷属性
    private float startSpeed;
    private float throwTime;
    private int trackId;
    private float curTime;
    private Transform trans;
    private float throwGravity;
    private Vector3 throwDir;
    private float throwDistance;
    private CatBoss catBoss;
    private bool isEnemyVisible;

    //攻击属性
    private Vector3 targetPos;

    void Awake()
    {
        trans = transform;
    }

    public void Init(CatBoss catBoss, EnemyTrackInfo enemyTrackIn, float runSpeed, float startSpeed, float throwTime, int trackId, Vector3 endPos)
    {
        curState = State_Throw;
        this.enemyTrackIn = enemyTrackIn;
        this.runSpeed = runSpeed;
        this.startSpeed = startSpeed;
        this.throwTime = throwTime;
        this.trackId = trackId;
        this.catBoss = catBoss;

        curTime = 0;

        //计算下落的加速度，以及XZ平面的方向，以及距离
        float heightOffset = Vector3.Dot(Vector3.up, endPos - trans.position);
        // Solves s = v0*t + a*t²/2 for a, so the arc reaches the height of endPos exactly at
        // throwTime; a drop of 5 with startSpeed 5 over 1 s gives a = 2*(-5-5)/1 = -20.
        throwGravity = 2 * (heightOffset - startSpeed * throwTime) / Mathf.Pow(throwTime, 2);
        // Copying the current position at the height of endPos leaves only the horizontal offset,
        // which yields throwDir and throwDistance.
        Vector3 endPosHorizontal = trans.position;
        endPosHorizontal.y = endPos.y;
        throwDir = (endPos - endPosHorizontal).normalized;
        throwDistance = Vector3.Distance(endPos, endPosHorizontal);

        //设置朝向
        trans.forward = throwDir;

        isEnemyVisible = true;
        targetPos = catBoss.GetComponentInChildren<Collider>().bounds.center;

        if (ani != null)
        {
            // Samples the first frame and then stops, so the enemy holds its opening pose in the
            // air until landing starts the clip.
            ani[ani.clip.name].time = 0;
            ani.Play(ani.clip.name);
            ani.Sample();
            ani.Stop();
        }
    }

    void Update()
    {
        if (Master.GameState == GameState.Running)
        {
            //判断是否出屏幕后，立即回收摄像机被甩开以后掉到地面的场景敌人
            if (Vector3.Dot(PlayerControl.Instance.trans.forward, trans.position - PlayerControl.Instance.trans.position) < 0 && Vector3.Distance(trans.position, PlayerControl.Instance.trans.position) > ObstacleGroup.HideDistance)
            {
                SpawnManager.Instance.PutbackSpawnObject(gameObject);
                return;
            }

            //投掷
            if (curState == State_Throw)
            {
                // Clamps the last step to the time left so the arc ends exactly at throwTime; with
                // throwTime 1, curTime 0.98 and a 0.05 s frame, the step is 0.02 s.
                float tDeltaTime = (curTime + Time.deltaTime) <= throwTime ? Time.deltaTime : (throwTime - curTime);
                
                //v=v0+a*t;
                //s=v0*t+1/2*a*t2
                float stepHeight = startSpeed * tDeltaTime + throwGravity * Mathf.Pow(tDeltaTime, 2) / 2;
                // startSpeed is reused as the current vertical velocity, so each throw needs a
                // fresh value from Init; horizontal motion stays uniform over throwTime.
                startSpeed += throwGravity * tDeltaTime;

                //匀速运动
                trans.position += Vector3.up * stepHeight + throwDir * throwDistance * tDeltaTime / throwTime;

                curTime += Time.deltaTime;
                if (curTime >= throwTime)
                {
                    curTime = 0;
                    curState = State_Move;

                    if (ani != null)
                    {
                        ani.Play(ani.clip.name);
                    }
                }
            }
            
            //移动
            else if (curState == State_Move)
            {
                trans.position -= MoveBack(enemyTrackIn, runSpeed * Time.deltaTime);
                trans.forward = -GetDirectionLerp(enemyTrackIn);
            }

            //攻击
            else if (curState == State_Attack)
            {
                if (isEnemyVisible)
                {
                    if (catBoss.gameObject.activeSelf)
                    {
                        targetPos = catBoss.GetComponentInChildren<Collider>().bounds.center;
                    }
                    else
                    {
                        isEnemyVisible = false;
                    }
                }

                float distance = Vector3.Distance(targetPos, transform.position);
                // t = flySpeed*deltaTime/distance moves about flySpeed*deltaTime units per frame:
                // flySpeed 10, a 0.1 s frame and distance 5 give t 0.2, which is one unit. Lerp
                // clamps t at 1 when the target is closer than one step.
                transform.position = Vector3.Lerp(transform.position, targetPos, flySpeed * Time.deltaTime / distance);

                if (Vector3.Distance(transform.position, targetPos) < 1)
                {
                    // Coming within one unit hurts the boss once and returns this enemy to the
                    // pool.
                    catBoss.OnHurt();
                    SpawnManager.Instance.PutbackSpawnObject(gameObject);
                }
            }
        }
    }


    void OnTriggerEnter(Collider collider)
    {
        //判断碰撞到玩家
        if (collider.name.Equals("Player") && collider.CompareTag("Player"))
        {
            //检测敌人是玩家向后攒的敌人
            if (attackBoss)
            {
                // Enemies marked attackBoss turn to fly at the boss instead of hitting the player.
                curState = State_Attack;
            }
            else
            {
                // Otherwise the enemy is pooled first and a CharacterGetObstacleEvent with zero
                // values is then sent for the player.
                SpawnManager.Instance.PutbackSpawnObject(gameObject);

                GameEventDispatcher.dispatcherEvent(this, new CharacterGetObstacleEvent(this, PlayerControl.Instance, 0, 0));
            }
        }
    }
}
