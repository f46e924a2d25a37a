/*
 * Gives a boss-dropped obstacle its own hit points. Each WeaponBulletControl that enters the
 * trigger subtracts its GetHurt value and is hidden. When lifeCurr falls to zero or below, a
 * second obstacle with id obs2Id is taken from SpawnManager and placed at obs2TransSite. It is
 * registered with the current ground's Obstacles and initialised, then an effect plays and the
 * whole obstacle is returned to the pool. BossControl sets lifeCurr and obs2Id and calls SetLifeUI
 * when it drops the obstacle.
 */
using UnityEngine;
using Howin;

public class BossBulletObstacleBox : MonoBehaviour {
    /// <summary>
    /// Remaining hit points; BossControl.DropItem fills this from the drop item's obsLife.
    /// </summary>
    public float lifeCurr = 0;
    /// <summary>
    /// Pool id of the obstacle spawned when this box is destroyed.
    /// </summary>
    public int obs2Id = 0;
    [HowinInspectorLabel("二次掉落坐标")]
    public Transform obs2TransSite;
    [HowinInspectorLabel("血条对象")]
    public ObstacleBloodToUI lifeUI;

    [Header("显示血条类型")]
    public WeaponBulletType[] bulletTypes;
    [HowinInspectorLabel("障碍对象")]
    public ObstacleComponent obsCom;
    [HowinInspectorLabel("特效名字")]
    public string effectPath;

    /// <summary>
    /// Set by SetLifeUI; it decides whether hits refresh the blood bar.
    /// </summary>
    private bool isShowUI = false;

    [HowinInspectorLabel("输出LOG")]
    public bool isLog = false;
    private void Awake()
    {
        // The Enemy layer is set in code so that collisions behave the same whatever layer the
        // prefab carries.
        this.gameObject.layer = LayerMask.NameToLayer("Enemy");
    }

	/// <summary>
	/// Shows the bar, full at the current lifeCurr, only when the boss's current bullet type is
	/// listed in bulletTypes; any other type hides it.
	/// </summary>
	public void SetLifeUI(WeaponBulletType bulletType) {
		if (this.lifeUI == null)
			return;
		if (this.bulletTypes == null || this.bulletTypes.Length == 0)
			return;
		if (System.Array.IndexOf (bulletTypes, bulletType) >= 0) {
			this.isShowUI = true;
			this.lifeUI.ShowBlood (this.lifeCurr, this.lifeCurr);
		} else {
			this.isShowUI = false;
			this.lifeUI.HideBlood ();
		}
	}

    private void OnTriggerEnter(Collider col)
    {
        if (isLog)
        {
            HowinLog.Log("碰撞", col + " -> " + this.name);
        }
		WeaponBulletControl bullet = col.GetComponent<WeaponBulletControl> ();
		if (bullet != null) {
			// Damage and hiding happen for every bullet, even a hit that destroys the box.
			this.lifeCurr -= bullet.GetHurt ();
			bullet.Hide ();
            if(lifeCurr <= 0)
            {
                GameObject obs2obj = SpawnManager.Instance.GetSpawnObject(SpawnType.障碍物, obs2Id);
                if (obs2obj != null)
                {
                    // The pooled object is detached first so that the world position set next is
                    // not relative to a pool parent.
                    obs2obj.transform.parent = null;

                    Vector3 trans2Site = obs2TransSite.position;
                    // Height comes from the boss's world y plus the site's local y. For example,
                    // with boss y 10 and local y 2, the object is placed at y 12.
                    trans2Site.y = BossControl.instance.transform.position.y + obs2TransSite.localPosition.y;

                    obs2obj.transform.position = trans2Site;
                    obs2obj.transform.rotation = obs2TransSite.rotation;
                    obs2obj.transform.localScale = obs2TransSite.localScale;
                    obs2obj.SetActive(true);

                    ObstacleComponent newObsCom = obs2obj.GetComponent<ObstacleComponent>();

                    // The object is added to the ground the boss is currently on, so it joins that
                    // ground's obstacle list.
                    var obs = BossControl.instance.GetTrackInfo().curGround.GetComponent<Obstacles>();
                    obs.AddObstacles(newObsCom);

                    // Init is called after the object is positioned and registered.
                    newObsCom.Init();
                }
                else
                {
                    HowinLog.Log("二次掉落 找不到物品",obs2Id);
                }
                SpawnManager.Instance.ShowEffect(effectPath, this.transform.position, this.transform.rotation);
                // The whole parent obstacle (obsCom) is pooled, not just this box.
                SpawnManager.Instance.PutbackSpawnObject(obsCom.gameObject);
            }
            else
            {
                // The bar is only refreshed if SetLifeUI chose to show it.
                if (isShowUI)
                {
                    this.lifeUI.RefreshBlood(this.lifeCurr);
                }
            }
		}
    }
}
