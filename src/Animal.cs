/*
 * Represents a pooled enemy that takes damage and drops items. When it is enabled, curHp is
 * refilled to maxHp and the idle clip loops. Each hit goes through OnHurt. A hit that leaves hp
 * above zero plays the hurt clip once and then returns to the clip that was playing before. A
 * killing hit plays the die clip and drops collectibles for every LostSet entry. After the die
 * clip's length, it shows effectPath and hands the object back to SpawnManager's pool. CanShoot
 * turns false as soon as curHp reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// One drop entry: a collectible id and an inclusive range for how many copies to spawn.
/// </summary>
[Serializable]
public class LostSet
{
    [UniName("掉落收集物ID",false)]
    public int id;
    [UniName("最小数", false)]
    public int minCount;
    [UniName("最大数", false)]
    public int maxCount;

}
public class Animal : EnemyBaseQH
{
    private const string Ani_State_Idle = "idle";
    private const string Ani_State_Hurt = "hurt";
    private const string Ani_State_Die = "die";

    private int curHp;

    public GameObject model;
    public Animation mAnim;
    public UISliderBlood blood;

    public int maxHp;
    public LostSet[] losts;
    public string effectPath = "";

    /// <summary>
    /// 重置Hp，注意在Awake调用
    /// </summary>
    public void ReSetHp(int hp)
    {
        // Only lowers curHp, so raising maxHp does not heal until OnEnable refills it; for example
        // curHp 50 with hp 30 gives 30.
        maxHp = hp;
        curHp = Mathf.Min(curHp, maxHp);
    }

    public override void Awake()
    {
        base.Awake();


        //初始化血条样板。
        if (blood != null)
        {
            blood.gameObject.SetActive(true);
            // Runs before OnEnable, which sets the bar up again once curHp is refilled.
            blood.init(1, curHp, maxHp, 0);
        }
    }

    private void OnEnable()
    {

        // Refilled on every enable, so an instance reused from the pool starts again at full
        // health.
        curHp = maxHp;
        if (blood != null)
        {
            blood.init(1, curHp, maxHp, 0);
        }
        model.SetActive(true);
        AnimationExpend.SafePlayAnim(mAnim, Ani_State_Idle, true);

    }



    public override bool CanShoot()
    {
        return !CheckDead();
    }

    public override bool CheckDead()
    {
        return curHp <= 0;
    }

    public void OnHurt(BulletInfo info)
    {
        OnHurt((int)info.damage);
    }
    public override void OnHurt(int damage)
    {
        if (CheckDead())
            return;

        // A zero-damage hit is raised to 1, so every hit costs at least one point.
        if (damage == 0)
            damage = 1;

        if (blood != null)
        {
            blood.hurtBlood(damage);

        }

        // Subtracts and tests in one step; hp 5 taking damage 5 reaches 0 and takes the death
        // branch.
        if ((curHp -= damage) > 0)
        {
            // The current clip name is read before the hurt clip starts, so the coroutine can go
            // back to it afterwards.
            StartCoroutine(AnimPlayOnceCoroutine(Ani_State_Hurt, AnimationExpend.GetCurrentClipName(mAnim)));
            DLLMgr.PlaySound(hurtClip);
        }
        else
        {
            // Stops any pending hurt coroutine so it cannot restart a clip over the die animation.
            StopAllCoroutines();
            DLLMgr.PlaySound(dieClip);
            AnimationExpend.SafePlayAnim(mAnim, Ani_State_Die, false);
            DropItem();
            // Waits for the die clip's length before showing the effect and pooling the object.
            DortanorInstanceMono<BackgroundWorker>.Instance.Play(AnimationExpend.GetLength(mAnim, Ani_State_Die), delegate ()
            {
                SpawnManager.Instance.ShowEffect(effectPath, Trans.position, Trans.rotation);
                SpawnManager.Instance.PutbackSpawnObject(this.gameObject);
            });
        }
    }

    private void DropItem()
    {
        if (losts == null)
            return;
        for (int i = 0; i < losts.Length; i++)
        {
            LostSet item = losts[i];

            // Random.Range excludes the int upper bound, so the +1 makes maxCount inclusive; min 1
            // and max 3 yields 1, 2 or 3.
            int count = UnityEngine.Random.Range(item.minCount, item.maxCount + 1);


            for (int j = 0; j < count; j++)
            {
                GameObject g = SpawnManager.Instance.GetSpawnObject(SpawnType.收集物, item.id);
                // A null from the pool skips only this copy, and the loop goes on with the rest.
                if (null == g)
                    continue;

                g.transform.rotation = Quaternion.identity;
                g.transform.position = Trans.position + Vector3.up;
                g.SetActive(true);
                PickupSpawn p = g.GetComponent<PickupSpawn>();
                p.Init(true);
                p.coinFlyEffect.ShowCoinEffect(Trans.position + Vector3.up);
            }
        }
    }


    private IEnumerator AnimPlayOnceCoroutine(string clipName, string nextClipName)
    {
        AnimationExpend.SafePlayAnim(mAnim, clipName, false);
        yield return new WaitForSeconds(AnimationExpend.GetLength(mAnim, clipName));
        // Resumes the earlier clip only if the Animation has a state with that name.
        if (mAnim[nextClipName] != null)
        {
            AnimationExpend.SafePlayAnim(mAnim, nextClipName, true);
        }
    }



    #region 数据类型枚举
    public enum AirEnemyMoveType
    {
        None = 0,   //不移动
        Curve = 1,  //曲线飞行
        Chase,     //跟踪
        Running,   //奔跑
        Dead,       //死亡
    }
    #endregion
}
