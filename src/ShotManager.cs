/*
 * Fires volleys of pooled bullets toward the point the player touches on the "ShotSurface" layer.
 * Each frame it resolves the touch into a target offset and keeps its own z on the player. It then
 * counts down the fire interval, firing when the count reaches zero, and stops firing once the
 * touch is released. Shots are taken from poolList or instantiated from prefabList, and are
 * tracked in activeList until HidePoolShot returns them. Bullet settings come from ShotUITest when
 * it exists and otherwise from GameRunUI.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 子弹管理器
/// </summary>
public class ShotManager : MonoBehaviour
{
    public static ShotManager instance;
    
    [HowinInspectorHide]
    public Transform trans;

    [HideInInspector]
    public bool isWaitPay;

    public ShotObjectVO[] prefabList;

    /// <summary>
    /// 子弹容器
    /// </summary>
    [HowinInspectorLabel("子弹容器")]
    public Transform poolParent;

    /// <summary>
    /// poolList holds inactive shots ready for reuse; activeList holds shots currently flying.
    /// </summary>
    List<ShotBase> poolList = new List<ShotBase>();
    List<ShotBase> activeList = new List<ShotBase>();

    ShotConfigVO configVO;

    int shotTypeInt = -1;

    /// <summary>
    /// 河水一半宽度,需和地面上的河道完全匹配
    /// </summary>
    [HowinInspectorLabel("河水一半宽度")]
    public float riverHalfWidth = 5;

    /// <summary>
    /// 河水长度,需和地面上的河道完全匹配
    /// </summary>
    [HowinInspectorLabel("河水长度")]
    public float riverHeight = 64;

    /// <summary>
    /// 子弹发射偏移
    /// </summary>
    [HowinInspectorLabel("子弹发射偏移")]
    public Vector3 playerGap = Vector3.up;

    Vector3 touchPos;
    Vector3 shotDownPos;
    bool touchDown = false;

    /// <summary>
    /// Seconds until the next volley. While idle it stays at zero, so a volley is attempted on
    /// every frame that shooting is held.
    /// </summary>
    float shotTime = 0;

    bool shotDown = false;

    [HowinInspectorButton("添加测试数据", "AddTestData")]
    [HowinInspectorButton("删除测试数据", "RemoveTestData")]
    public bool test1;

    void Awake()
    {
        instance = this;
        trans = transform;
    }

    void Update()
    {
        float dt = Time.deltaTime;
                
        // The target is resolved before firing and the stop check runs last, so a touch that is
        // pressed and released before the same Update still fires one volley if the timer is
        // ready.
        UpdateTouchSite();
        UpdateSelfSite();
        UpdateTouch(dt);

        UpdateStopShot();
    }

    ShotBase ShowPoolShot()
    {
        ShotType type = configVO.type;
        ShotBase item = null;

        int i;

        if (poolList.Count > 0)
        {
            // Scans from the end and reuses the last pooled shot whose type matches the current
            // config.
            for (i = poolList.Count - 1; i >= 0; i--)
            {
                if (poolList[i].Type == type)
                {
                    item = poolList[i];
                    poolList.RemoveAt(i);
                    break;
                }
            }
        }

        if (item == null)
        {
            for (i = 0; i < prefabList.Length; i++)
            {
                if (prefabList[i].type == type)
                {
                    // The prefab is loaded from Resources on first need and cached in prefabList
                    // for later instantiations.
                    if (prefabList[i].prefab == null)
                    {
                        prefabList[i].prefab = Resources.Load(prefabList[i].prefabPath);                     
                    }

                    item = (Instantiate(prefabList[i].prefab) as GameObject).GetComponent<ShotBase>();
                    item.Type = type;
                    // The name numbers shots by the total created so far, pooled plus active.
                    item.name = "Shot_" + (poolList.Count + activeList.Count);
                    item.ShotClass = configVO.shotClass;

                    item.RiverHalfWidth = riverHalfWidth;
                    item.RiverHeight = riverHeight;

                    item.transform.parent = poolParent;
                    item.transform.localScale = Vector3.one;
                    
                    break;
                }
            }
        }

        item.gameObject.SetActive(true);
        activeList.Add(item);

        return item;
    }

    public void HidePoolShot(ShotBase shot)
    {
        int i;

        for (i = 0; i < activeList.Count; i++)
        {
            // Removes the first active entry sharing the returned shot's ShotClass, matched by
            // class rather than by identity.
            if (activeList[i].ShotClass == shot.ShotClass)
            {
                activeList.RemoveAt(i);
                break;
            }
        }

        // The shot is parked at a fixed local offset before it is deactivated and pooled.
        shot.transform.localPosition = new Vector3(128, 128, 0);
        poolList.Add(shot);
        shot.gameObject.SetActive(false);

    }

    void InitShotConfig()
    {
        ShotUITest ut;
        int type;

        if (ShotUITest.instance)
        {
            ut = ShotUITest.instance;

            type = ut.game_getBulletType();

            if (type == shotTypeInt) return;

            if (configVO == null)
            {
                configVO = new ShotConfigVO();
            }

            configVO.type = (ShotType)type;
            configVO.count = ut.game_getBulletNumber();
            configVO.speed = ut.game_getBulletSpeed();
            configVO.sendTime = ut.game_getBulletInterval();
            // The class comes from the type's upper bits; for example, type 35 shifted right by 4
            // gives class 2.
            configVO.shotClass = (ShotClass)(type >> 4);
            shotTime = 0;
        }
        else
        {
            GameRunUI ui = GameRunUI.instance;

            type = ui.m_fishUI.game_getBulletType();

            if (type == shotTypeInt) return;

            if (configVO == null)
            {
                configVO = new ShotConfigVO();
            }

            configVO.type = (ShotType)type;
            configVO.count = ui.m_fishUI.game_getBulletNumber();
            configVO.speed = ui.m_fishUI.game_getBulletSpeed();
            configVO.sendTime = ui.m_fishUI.game_getBulletInterval();
            configVO.shotClass = (ShotClass)(type >> 4);
            shotTime = 0;
        }
    }

    public bool GetShotDown()
    {
        return shotDown;
    }

    public Vector3 GetShotDownPos()
    {
        return shotDownPos;
    }

    public void SetTouchUp()
    {
        touchDown = false;
    }

    public void SetTouchDown(Vector3 touchPosVal)
    {
        // Touches are ignored unless the game is running and no payment is pending.
        if (Master.GameState != GameState.Running || isWaitPay )
        {
            SetTouchUp();
            shotDown = false;
        }
        else
        {
            touchDown = true;
            touchPos = touchPosVal;
            shotDown = true;
        }
    }

    void CheckSendShot()
    {
        if (shotDown)
        {
            if (ShotUITest.instance)
            {
                // Lacking coins cancels the shot and clears shotDown, so firing resumes only after
                // a new touch.
                if (! ShotUITest.instance.game_isEnableShoot())
                {
                    shotDown = false;
                    HowinLog.Log("不能发射！金币不足！");
                    return;
                }
            }
            else
            {
                if (!GameRunUI.instance.m_fishUI.game_isEnableShoot())
                {
                    shotDown = false;
                    HowinLog.Log("不能发射！金币不足！");
                    return;
                }
            }


            InitShotConfig();
            // Restarts the interval, so holding the touch with sendTime 0.2 fires a volley about
            // every 0.2 seconds.
            shotTime = configVO.sendTime;

            // Both points are offsets from this manager's position; end is the touch point
            // computed in UpdateTouchSite.
            Vector3 start = PlayerControl.Instance.sendShotTrans.position - trans.position + playerGap;
            Vector3 end = shotDownPos;

            Vector3 gap, tempPos;

            for (int i = 0; i < configVO.count; i++)
            {
                ShotBase item = ShowPoolShot();

                item.Speed = configVO.speed;

                if (i == 0 && configVO.count > 1)
                {
                    // The spread is centred using the first shot's gap. With count 3 and gap 1,
                    // start shifts left by 1, so the shots sit at -1, 0 and +1.
                    gap = Vector3.left * (configVO.count - 1) * item.gap * 0.5f;
                    start += gap;
                    end += gap;
                }

                gap = Vector3.right * item.gap * i;
                item.transform.localPosition = start + gap;

                tempPos = trans.position + end + gap;

                // Aiming at the shot's own height keeps LookAt turning only horizontally.
                tempPos.y = item.transform.position.y;

                item.transform.LookAt(tempPos);
            }


        }
    }

    void UpdateStopShot()
    {
        if (shotDown && !touchDown)
        {
            shotDown = false;
        }
    }

    void UpdateTouchSite()
    {
        if (shotDown)
        {
            Ray ray = Camera.main.ScreenPointToRay(touchPos);
            float dis = Camera.main.farClipPlane;
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, dis, 1 << LayerMask.NameToLayer("ShotSurface")))
            {
                // The hit is stored relative to this manager, which tracks the player's z in
                // UpdateSelfSite.
                shotDownPos = hit.point - trans.position;
            }
            else
            {
                // A touch that misses the shot surface cancels firing.
                shotDown = false;
                HowinLog.Error("点击屏幕出错,超出范围！");
            }
        }
    }

    void UpdateSelfSite()
    {
        Vector3 p = trans.position;
        p.z = PlayerControl.Instance.trans.position.z;
        trans.position = p;
    }

    void UpdateTouch(float dt)
    {
        if (shotTime >= 0)
        {
            shotTime -= dt;

            if (shotTime <= 0)
            {
                shotTime = 0;
                CheckSendShot();
            }
        }
    }

    public void blowNone(Vector3 worldPosition)
    {
        if (ShotUITest.instance == null)
        {
            // Zero arguments report a shot that caught nothing. GameRunUI receives a screen point,
            // while ShotUITest receives the world point.
            GameRunUI.instance.m_fishUI.game_catchFish(0, Camera.main.WorldToScreenPoint(worldPosition), 0);
        }
        else
        {
            ShotUITest.instance.game_catchFish(0, worldPosition, 0);
        }

    }

    #region test editor ================================================================================
    void AddTestData()
    {
        // Inspector button: adds the ShotUITest component, which then becomes the config and coin
        // source.
        ShotUITest ut = gameObject.GetComponent<ShotUITest>();

        if (!ut)
        {
            gameObject.AddComponent<ShotUITest>();
        }
    }

    void RemoveTestData()
    {
        ShotUITest ut = gameObject.GetComponent<ShotUITest>();
        if (ut)
        {
            // Inspector button: removes it again, so settings fall back to GameRunUI.
            DestroyImmediate(ut, true);
        }
    }
#endregion
}
