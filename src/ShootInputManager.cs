/*
 * Turns editor mouse input or mobile touches into a screen-space aim point and drives a bullet
 * factory from it under one of four shooting modes. Each frame Update clears isTryingShoot and, if
 * the factory can fire, tracks one active touch in curTouchedID. It then updates the aim point
 * from that touch unless a UI object is selected, and either fires or builds a list of locked
 * targets. Canvas size and the screen scale ratio are computed in Start from the reference
 * resolution, and the canvas size is kept static for the conversion helpers. Awake and OnDestroy
 * register and unregister the instance with ZalviViaManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Linq;

public class ShootInputManager : MonoBehaviour {
    //枚举不同的操作方式
    [Serializable]//必须要加，表示可以序列化
    public enum ShootMode {
        持续射击,
        点击射击,
        按住射击,
        滑屏锁定
    }
    public ShootMode shootMode;
    public string InputManagerName;

    [Range(0,1)]
    public float AutoAimDistance = 0f;

    /// <summary>
    /// Only the mobile path checks this; editor mouse input uses the area test alone.
    /// </summary>
    public int UseSpecficFingerID = -1;//-1表示不使用指定FingerID（使用点击区域判定）

    //点击判定区域，通过指定fingerID或者指定区域确定
    public bool isUseSpecficTouchArea = false;
    /// <summary>
    /// Entered as screen fractions and rescaled to pixels by ShootPointDataInit(true) in Start,
    /// e.g. (0.5,0,0.5,1) on 1920x1080 becomes (960,0,960,1080).
    /// </summary>
    public Rect UseSpecficTouchArea;

    /// <summary>
    /// Reset to -1 on any frame the factory cannot fire, so a held touch is dropped and a new press
    /// is needed once firing resumes.
    /// </summary>
    public int curTouchedID = -1;//-1表示无有效点击
    /// <summary>
    /// Refreshed each frame by matching fingerId; if that finger is absent from Input.touches, the
    /// previous frame's copy stays.
    /// </summary>
    private Touch curTouch;//当前获取到的有效点击
    /// <summary>
    /// True for frames where tryOneShoot got past the UI check, even if the cooldown then blocked
    /// the shot.
    /// </summary>
    public bool isTryingShoot = false;
    public BulletFactory ControledPlayerBulletFactory;

    public Vector2 referencedResolution = new Vector2(800, 600);
    public bool isMatchWidth = true;
    [SerializeField]
    private Vector2 _shootPointOffset;
    /// <summary>
    /// Static, so the last instance to run ShootPointDataInit(true) sets the size used by the
    /// static getPosInCanvas helpers.
    /// </summary>
    private static Vector2 _canvasSize;
    private Vector3 _fingerPoint;//手机上的点（canvas中心坐标为0，0）
    private Vector3 _offsetOnScreen;//offset在屏幕上的位移
    /// <summary>
    /// Screen pixels per canvas unit on each axis.
    /// </summary>
    private Vector2 _ScaleRatio;//当前屏幕，canvas的缩放倍率
    #region 创建锁定系统
    public int LockMaxCount = 5;
    private bool isLockingEnemy = false;
    /// <summary>
    /// Receivers collected during one drag, without duplicates and capped at LockMaxCount.
    /// </summary>
    private List<BulletReceiver> LockedEnemy = new List<BulletReceiver>();
    public IShootLockEnemy lockEnemyUIInf;//用于反射给角色锁定敌人的集合中的所有物体
    #endregion

    public void Awake() {
        ZalviViaManager.regInputManager(this);
    }
    public void OnDestroy() {
        ZalviViaManager.unRegInputManager(this);
    }
    // Use this for initialization
    protected void Start () {
        ShootPointDataInit(true);
    }
	
	// Update is called once per frame
	protected void Update () {
        HandleInput();
	}
    private void HandleInput() {
        isTryingShoot = false;
        // While firing is disabled no input is read at all, and any current touch is released.
        if (!ControledPlayerBulletFactory.canFire) {//这个工厂不能射击
            if(curTouchedID != -1)
                curTouchedID = -1;
        } else {
            // Both handlers are called; each one checks the platform itself, so only the matching
            // one does work.
            HandleEditorInput();
            HandleMobileInput();
        }
    }
    /// <summary>
    /// Acquiring comes before DealWithCurInput_Editor so a press is registered and handled in the
    /// same frame. Releasing comes after it so the release frame is still handled.
    /// </summary>
    private void HandleEditorInput() {
        if (Application.isEditor) {
            if (curTouchedID == -1) { // 如果当前没有有效的触摸点
                if (Input.GetMouseButtonDown(0) && isLegalInput_Editor(Input.mousePosition)) { // 如果是鼠标按下的时候，且touch符合规则，保存当前的位置为有效触摸位置
                    curTouchedID = 0;// 鼠标对应的TouchID为0
                }
            }
            DealWithCurInput_Editor();
            if (curTouchedID != -1) {
                if (Input.GetMouseButtonUp(0)) { //探测当前的触摸点是否已经释放触摸状态
                    curTouchedID = -1;
                }
            }
        }
    }
    private void HandleMobileInput() {
        if (Application.isMobilePlatform) {
            if (curTouchedID == -1) { // 如果当前没有有效的触摸点
                // Only the first legal touch that began this frame is adopted; other fingers are
                // ignored until it is released.
                for (int i = 0; i < Input.touches.Length; i++) {
                    if (Input.touches[i].phase == TouchPhase.Began) { //探索所有的touch，找到新开始的touch中是否有符合规则的
                        if (isLegalInput(Input.touches[i])) { //探索到符合规则的touch设置为当前有效
                            curTouchedID = Input.touches[i].fingerId;
                            break; //找到一个就退出搜寻
                        }
                    }
                }
            }
            if (curTouchedID != -1) { //如果当前有生效的触摸点
                for (int i = 0; i < Input.touches.Length; i++) { //用当前的FingerID搜寻到正确的触摸点
                    if (Input.touches[i].fingerId == curTouchedID) {
                        curTouch = Input.touches[i];
                    }
                }
            }

            DealWithCurInput(curTouchedID);

            if (curTouchedID != -1) {
                // Touches are still reported in the frame they end, so DealWithCurInput sees Ended
                // or Canceled (and can call LockEnd) before the id is cleared.
                if (curTouch.phase == TouchPhase.Ended || curTouch.phase == TouchPhase.Canceled) { //探测当前的触摸点是否已经释放触摸状态
                    curTouchedID = -1;
                }
            }
        }
    }
    #region 计算坐标
    public Vector2 ShootPointOffset {
        // Rescales the new offset with the existing _ScaleRatio without moving _fingerPoint, so
        // the aim point shifts by the change, e.g. +50 canvas units at a ratio of 2.4 moves it by
        // 120 px.
        set {
            _shootPointOffset = value;
            ShootPointDataInit(false);
        }
        get {
            return _shootPointOffset;
        }
    }
    
    public Vector3 ShootPointOnScreen {
        get {
            // getAutoAimedPoint returns Vector2.zero when no enemy is within range, which falls
            // through to the unsnapped point.
            if (AutoAimDistance > 0) {
                Vector2 newPoint = getAutoAimedPoint(_fingerPoint + _offsetOnScreen, AutoAimDistance);
                if (newPoint != Vector2.zero)
                    return newPoint;
            }
            return _fingerPoint + _offsetOnScreen;
        }
    }
    public Vector3 ShootPointOnCanvas {
        get {
            // The result has (0,0) at the bottom-left, e.g. screen (960,540) on 1920x1080 with an
            // 800x450 canvas gives (400,225).
            Vector2 viewportPos = new Vector2(ShootPointOnScreen.x / Screen.width, ShootPointOnScreen.y / Screen.height);
            return getPosInCanvas(viewportPos);
        }
    }
    #endregion

    #region 数据初始化区
    /// <summary>
    /// The init pass fixes the canvas size on the matched axis. Example: 1920x1080 with reference
    /// 800x600 gives a ratio of 1.778. Matching width gives an 800x450 canvas at 2.4 px per unit;
    /// matching height gives 1066.7x600 at 1.8.
    /// </summary>
    private void ShootPointDataInit(bool isInit = true) {
        if (isInit) {
            float projectScreenRatio = Screen.width / (float)Screen.height;
            //初始化Canvas相关数据
            if (isMatchWidth) {
                _canvasSize = new Vector2(referencedResolution.x, referencedResolution.x / projectScreenRatio);
            } else {
                _canvasSize = new Vector2(referencedResolution.y * projectScreenRatio, referencedResolution.y);
            }
            _ScaleRatio = new Vector2(Screen.width / _canvasSize.x, Screen.height / _canvasSize.y);
        }
        _offsetOnScreen = new Vector2(_shootPointOffset.x * _ScaleRatio.x, _shootPointOffset.y * _ScaleRatio.y);
        if (isInit) {
            // Starting the finger at the centre minus the offset makes the initial
            // ShootPointOnScreen exactly the screen centre.
            _fingerPoint = new Vector3(Screen.width / 2f, Screen.height / 2f, 0) - _offsetOnScreen;//初始化条件下
            UseSpecficTouchArea = new Rect(UseSpecficTouchArea.x*Screen.width, UseSpecficTouchArea.y * Screen.height, UseSpecficTouchArea.width * Screen.width, UseSpecficTouchArea.height * Screen.height);
        }
    }
    #endregion

    #region 锁定区域
    public void RegLockEnemyUIInterface(IShootLockEnemy inf) {
        lockEnemyUIInf = inf;
    }
    private void LockStart() {
        isLockingEnemy = true;
    }
    private void LockEnemy() {
        // Runs every frame of a drag once LockStart has fired. Each frame it raycasts from the aim
        // point and adds a newly hit receiver, notifying it through OnLock.
        if (isLockingEnemy) {
            if (LockedEnemy.Count >= LockMaxCount)
                return;
            RaycastHit hitinfo;
            Ray ray;
            if (ControledPlayerBulletFactory.RayCastForBullet(ShootPointOnScreen, out hitinfo, 1000f, out ray)) {
                BulletReceiver br = hitinfo.transform.GetComponent<BulletReceiver>();
                if (br != null && !LockedEnemy.Contains(br)) {
                    LockedEnemy.Add(br);
                    br.OnLock(this);
                }
            }
        } 
    }
    private void LockEnd() {
        // With nothing locked this only clears the flag. Otherwise it asks each item in the
        // manager's list to retry its lock time, then fires one bullet per locked receiver and
        // empties the list.
        if (LockedEnemy.Count > 0) {
            //锁定不成功的敌人重新获取数据
            if (ZalviViaManager.instance.LockedEnemy != null) {
                foreach (LockedEnemyItem item in ZalviViaManager.instance.LockedEnemy) {
                    item.TrySetLockTime();
                }
            }

            foreach (BulletReceiver br in LockedEnemy) {
                ControledPlayerBulletFactory.playerFireOneBullet(br);
            }
            LockedEnemy.Clear();
        }
        isLockingEnemy = false;
    }
    #endregion

    #region 点击判定区
    protected virtual bool isLegalInput(Touch t) {
        // Both parts are required: either no finger is specified or the finger matches it, and the
        // position must also pass the area test.
        return (UseSpecficFingerID == -1 ||                        //没有指定FingerID且
            UseSpecficFingerID != -1 && t.fingerId == UseSpecficFingerID)//指定ID以后，要求ID必须与指定ID相等
            && isAreaTestPassed(t.position);//点击区域判断
    }
    protected virtual bool isLegalInput_Editor(Vector3 position) {
        return isAreaTestPassed(position);//点击区域判断
    }
    #endregion

    #region 不同射击方式在滑屏区的处理
    /// <summary>
    /// The parameter carries the same value as the field of that name. A selected UI object stops
    /// the aim point from updating, and tryOneShoot also returns in that case.
    /// </summary>
    protected virtual void DealWithCurInput(int curTouchedID) {
        if (shootMode == ShootMode.持续射击) { 
            //curTouchedID处理均视为isTouching

            if (curTouchedID != -1) {
                if (!isPointOnUI()) {
                    _fingerPoint = curTouch.position;
                }
            }
            // Called even with no active touch, so this mode keeps firing at the last aim point.
            tryOneShoot();
        } else if (shootMode == ShootMode.点击射击 &&
                   curTouchedID != -1 && curTouch.phase == TouchPhase.Began) {
            //点击射击中处理起手射击

            if (curTouchedID != -1) {
                if (!isPointOnUI()) {
                    _fingerPoint = curTouch.position;
                }
                tryOneShoot();
            }
        } else if (shootMode == ShootMode.按住射击 &&
          curTouchedID != -1 && (curTouch.phase == TouchPhase.Began || curTouch.phase == TouchPhase.Moved || curTouch.phase == TouchPhase.Stationary)) {
            //按住射击中处理起手以后的射击
            if (curTouchedID != -1) {
                if (!isPointOnUI()) {
                    _fingerPoint = curTouch.position;
                }
                tryOneShoot();
            }
        } else if (shootMode == ShootMode.滑屏锁定) {
            /*
             * curTouchedID != -1 && curTouch.phase == TouchPhase.Began起手开始锁定
             * curTouchedID != -1 && (curTouch.phase == TouchPhase.Moved || curTouch.phase == TouchPhase.Stationary时素材锁定的物体
             * curTouchedID != -1 && (curTouch.phase == TouchPhase.Ended || curTouch.phase == TouchPhase.Canceled) 锁定结束

                 试验时刻注意控制屏幕上同时触摸点的数量
             */
            if (curTouchedID != -1 && curTouch.phase == TouchPhase.Began) {
                if(!isPointOnUI())
                    LockStart();
            }
            if (curTouchedID != -1 && (curTouch.phase == TouchPhase.Moved || curTouch.phase == TouchPhase.Stationary)) {
                if (!isPointOnUI()) {
                    _fingerPoint = curTouch.position;
                }
                LockEnemy();
            }
            if (curTouchedID != -1 && (curTouch.phase == TouchPhase.Ended || curTouch.phase == TouchPhase.Canceled)) {
                LockEnd();
            }
        }
    }
    protected virtual void DealWithCurInput_Editor() {
        // Unlike the mobile path, 持续射击 here moves the aim point only while the button is held.
        if (shootMode == ShootMode.持续射击) {
            //curTouchedID处理均视为isTouching

            if (curTouchedID != -1 && Input.GetMouseButton(0)) {
                if(!isPointOnUI())
                    _fingerPoint = Input.mousePosition;
            }
            tryOneShoot();
        } else if (shootMode == ShootMode.点击射击 &&
                   Input.GetMouseButtonDown(0) && curTouchedID != -1) {
            //点击射击中处理起手射击

            if (curTouchedID != -1) {
                if (!isPointOnUI()) {
                    _fingerPoint = Input.mousePosition;
                }
                tryOneShoot();
            }
        } else if (shootMode == ShootMode.按住射击 &&
                   Input.GetMouseButton(0) && curTouchedID != -1) {
            //按住射击中处理起手以后的射击
            if (curTouchedID != -1) {
                if (!isPointOnUI()) {
                    _fingerPoint = Input.mousePosition;
                }
                tryOneShoot();
            }
        } else if (shootMode == ShootMode.滑屏锁定) {
            /*
             * curTouchedID != -1 && Input.GetMouseButtonDown(0)起手开始锁定
             * curTouchedID != -1 && Input.GetMouseButton(0) 时素材锁定的物体
             * curTouchedID != -1 && Input.GetMouseButtonUp(0) 锁定结束

                 试验时刻注意控制屏幕上同时触摸点的数量
             */
            if (Input.GetMouseButtonDown(0) && curTouchedID != -1) {
                if (!isPointOnUI())
                    LockStart();
            }
            // These two checks ignore curTouchedID, but LockEnemy adds nothing unless LockStart
            // ran on a valid press. LockEnd only fires and clears what was collected.
            if (Input.GetMouseButton(0)) {
                if (!isPointOnUI()) {
                    _fingerPoint = Input.mousePosition;
                }
                LockEnemy();
            }
            if (Input.GetMouseButtonUp(0)) {
                LockEnd();
            }
        }
    }
    #endregion

    #region 方法调用区域
    protected bool isAreaTestPassed(Vector2 Point) {
        // The point is in pixels and the rectangle was converted to pixels in Start.
        if (isUseSpecficTouchArea) {
            return UseSpecficTouchArea.Contains(Point);
        } else {
            return true;//没开不判定区域，直接通过
        }
    }
    protected void tryOneShoot() {
        if(isPointOnUI()) {
            return;
        }
        isTryingShoot = true;
        if (ControledPlayerBulletFactory.playerCurCanShoot()) {
            //不在无CD状态直接射击
            ControledPlayerBulletFactory.playerFireOneBullet(ShootPointOnScreen);
        }
    }
    /// <summary>
    /// True whenever the EventSystem has any selected object, whether or not the pointer is over
    /// it.
    /// </summary>
    private bool isPointOnUI() {
        return EventSystem.current && EventSystem.current.currentSelectedGameObject;
    }
    #endregion
    private Vector2 getAutoAimedPoint(Vector2 ShootPoint, float AutoAimDistanceInUI) {
        // The comparison is done in viewport units to match AutoAimDistance. Of the enemies within
        // range, the closest wins, and a later enemy at an equal distance replaces an earlier one.
        Vector2 ShootPointViewPort = new Vector2(ShootPoint.x / Screen.width, ShootPoint.y / Screen.height);
        float tmpDis = AutoAimDistanceInUI;
        Vector2 tmpPoint = Vector2.zero;
        List<BulletReceiver> listEnemy = ZalviViaManager.instance.getAllEnemy();//先按这种方式
        foreach (BulletReceiver enemy in listEnemy) {
            Vector2 viewPort;
            float curDis = Vector2.Distance(viewPort = ZalviViaManager.instance.bulletCamera.WorldToViewportPoint(enemy.getFollowTrans().position),
                                            ShootPointViewPort);
            // Example: radius 0.1 and aim at (0.5,0.5). An enemy at (0.55,0.5) is 0.05 away and
            // one at (0.7,0.5) is 0.2 away, so the first is chosen. On 1920x1080 it returns
            // (1056,540).
            if (curDis <= tmpDis) {
                tmpDis = curDis;
                tmpPoint = viewPort;
            }
        }
        if (tmpPoint != Vector2.zero) {
            tmpPoint = new Vector2(tmpPoint.x * Screen.width, tmpPoint.y * Screen.height);
        }
        return tmpPoint;
    }

    #region 坐标变换
    /// <summary>
    /// viewport坐标系转换为Canvas坐标系（包含x，y两个维度）
    /// </summary>
    /// <param name="ViewPort"></param>
    /// <returns></returns>
    public static Vector3 getPosInCanvas(Vector2 ViewPort) {
        // Uses the static _canvasSize, which is zero until some instance has run Start.
        return new Vector3(ViewPort.x * _canvasSize.x,
                           ViewPort.y * _canvasSize.y, 0);
    }
    public static Vector3 getPosInCanvas_world(Vector3 WorldPos) {
        // Projects through the manager's bullet camera, then scales the viewport point to canvas
        // units.
        return getPosInCanvas(ZalviViaManager.instance.bulletCamera.WorldToViewportPoint(WorldPos));
    }
    #endregion

    public void OnGUI() {
    }
}
