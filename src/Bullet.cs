/*
 * Moves a projectile each time Logic is called, either homing on a target transform or flying
 * straight, then swaps the flight particles for the hit particles when it arrives or runs out of
 * range. SetForwardDirection sets the direction, target and range after OnEnable has reset the
 * counters. Logic returns false while flying. After a hit it returns true once the hit effect has
 * run for maxHitTime seconds, so the caller can keep calling it each frame until it reports done.
 * On arrival, an EnemyBase whose CanShoot is true gets OnHurt, or OnDead when a skill bullet
 * strikes an Enemy.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float speed;
    public float maxDistance;
    public GameObject flyParticle;
    public GameObject hitParticle;
    public bool isSkill;

    /// <summary>
    /// Distance travelled since enable, compared with maxDistance to end the flight.
    /// </summary>
    private float curDistance;
    private Vector3 direct;

    private bool isEffectHit;

    /// <summary>
    /// Seconds the hit phase lasts before Logic returns true; defaults to one second.
    /// </summary>
    private float maxHitTime = 1;

    private Transform target;
    private Vector3 targetPos;

    /// <summary>
    /// True while targetPos is still refreshed from the target.
    /// </summary>
    private bool isEnemyVisible;
    void Awake()
    {
    }

    void OnEnable()
    {
        curDistance = 0;
        curHitTime = 0;
        // The flight particles must be active before PlayEffect runs, because
        // GetComponentsInChildren without includeInactive skips inactive objects.
        flyParticle.SetActive(true);
        hitParticle.SetActive(false);

        PlayEffect(flyParticle);
        isEffectHit = false;
    }

    public void SetForwardDirection(Vector3 direct, Transform target, float distance)
    {
        this.direct = direct;
        this.target = target;
        this.maxDistance = distance;

        if (target != null)
        {
            // Aims at the centre of the target's first child collider bounds rather than at its
            // pivot.
            targetPos = target.GetComponentInChildren<Collider>().bounds.center;
            isEnemyVisible = true;
        }
    }

    void InitHitTime()
    {
        ParticleSystem[] paicleSystem = hitParticle.GetComponentsInChildren<ParticleSystem>(true);
        if (paicleSystem != null)
        {
            for (int i = 0; i < paicleSystem.Length; i++)
            {
                maxHitTime = Mathf.Max(maxHitTime, paicleSystem[i].duration);
            }
        }
    }

    public bool Logic()
    {
        if (!isEffectHit)
        {
            if (target != null)
            {
                EnemyBase curEnemy = null;
                if(isEnemyVisible)
                {
                    // Once the target is deactivated, tracking stops for good and the bullet
                    // finishes its flight toward the last known point.
                    if(target.gameObject.activeSelf)
                    {
                        curEnemy = target.gameObject.GetComponent<EnemyBase>();
                        if(curEnemy != null)
                        {
                            // A dead enemy's aim point is frozen, so the bullet still flies to
                            // where it died.
                            if(!curEnemy.CheckDead())
                            {
                                targetPos = target.GetComponentInChildren<Collider>().bounds.center;
                            }
                        }
                        else
                        {
                            targetPos = target.GetComponentInChildren<Collider>().bounds.center;
                        }
                    }
                    else
                    {
                        isEnemyVisible = false;
                    }
                }
                
                float distance = Vector3.Distance(targetPos, transform.position);
                // Steps at most speed * deltaTime toward the aim point and never overshoots; speed
                // 20 at 0.05 s per frame moves 1 unit.
                Vector3 pos = Vector3.MoveTowards(transform.position, targetPos, speed * Time.deltaTime);
                curDistance += Vector3.Distance(transform.position, pos);

                // The arrival test uses the position from before this frame's step, which is
                // applied further down.
                if (Vector3.Distance(transform.position, targetPos) < 1)
                {
                    if (isEnemyVisible)
                    {
                        curEnemy = target.GetComponent<EnemyBase>();
                        if (curEnemy != null && curEnemy.CanShoot())
                        {
                            // Skill bullets kill an Enemy outright; any other hit costs one
                            // OnHurt.
                            if (isSkill && curEnemy is Enemy)
                            {
                                (curEnemy as Enemy).OnDead();
                            }
                            else
                            {
                                curEnemy.OnHurt();
                            }
                        }
                    }
                    PlayHitEffect();
                }
                else
                {
                    // A maxDistance of -1 removes the range limit for a homing bullet.
                    if (maxDistance != -1)
                    {
                        if (curDistance >= maxDistance)
                        {
                            PlayHitEffect();
                        }
                    }
                }
                transform.position = pos;
            }
            else
            {
                // Without a target, direct is normalized so only speed sets the pace; the straight
                // shot ends once maxDistance is reached.
                Vector3 step = direct.normalized * speed * Time.deltaTime;
                transform.position += step;
                curDistance += step.magnitude;
                if (curDistance >= maxDistance)
                {
                    PlayHitEffect();
                }
            }

            return false;
        }
        else
        {
            return CheckEffectIsPlayOver(hitParticle);
        }
    }

    public void PlayHitEffect()
    {
        // The flag makes repeated calls harmless and switches Logic into its timer branch.
        if (!isEffectHit)
        {
            isEffectHit = true;
            flyParticle.SetActive(false);
            hitParticle.SetActive(true);
            PlayEffect(hitParticle);
        }
    }

    void PlayEffect(GameObject gameObject)
    {
        //播放出现的粒子特效
        ParticleSystem[] paicleSystem = gameObject.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < paicleSystem.Length; i++)
        {
            if (paicleSystem[i] != null)
            {
                // Stopping and clearing first makes a reused bullet restart its particles from the
                // beginning.
                if (paicleSystem[i].isPlaying)
                {
                    paicleSystem[i].Stop();
                    paicleSystem[i].Clear();
                }
                paicleSystem[i].Play();
            }
        }

    }

    private float curHitTime;
    bool CheckEffectIsPlayOver(GameObject gameObject)
    {
        // OnEnable resets this timer, so each use counts from zero.
        curHitTime += Time.deltaTime;
        return curHitTime >= maxHitTime;
    }
}
