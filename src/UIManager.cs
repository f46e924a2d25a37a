/*
 * Singleton MonoBehaviour that loads panel prefabs from Resources and keeps them in a name-keyed
 * pool under UIRoot. It tracks enabled panels in showUIList, whose last entry counts as the top
 * panel, and encodes depth as negative priority on the local z axis. ShowPanel and HidePanel only
 * toggle objects and raise PanelEvent, while the internal _ShowPanel and _HidePanel also drive the
 * BaseLTPanel lifecycle calls (OnCreate, OnResume, OnBack, OnFront, OnPause, OnFinish). It also
 * recycles floating alert tips between a cache and a showing list, and lazily builds one static
 * interface instance from a registered type. Awake creates the pool and stack, so panel calls
 * depend on it having run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.UI;

public delegate void OnPanelEvent(string panelName, bool isShow, List<GameObject> panelPool);

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Prefix for Resources.Load, so a panel named "Shop" loads from Resources/UI/Shop.
    /// </summary>
    public const string UIPrefabPath = "UI/";
    /// <summary>
    /// Set in Awake; if several UIManagers wake, the last one to do so is kept.
    /// </summary>
    public static UIManager instance;

    /// <summary>
    /// Does nothing when no AlertTip prefab is assigned; the -1 delay lets ShowAlertTip stagger the
    /// tip by how many are in use.
    /// </summary>
    public void showAlertTip(string tip)
    {
        if (AlertTip != null)
        {
            ShowAlertTip(tip, -1f, defaultTime, defaultFromPos, defaultTopPos, defaultEndPos);
        }
    }

    /// <summary>
    /// Default positions passed to each tip as fromPos, toPos and endPos; Awake restores the
    /// built-in value for any whose y is zero or negative.
    /// </summary>
    public Vector3 defaultFromPos = new Vector3(0, 100, 0);
    public Vector3 defaultTopPos = new Vector3(0, 250, 0);
    public Vector3 defaultEndPos = new Vector3(0, 400, 0);

    public float defaultTime = 3f;

    public bool isAutoScale = false;

    /// <summary>
    /// Applied as localScale to every newly instantiated panel; stays (1,1,1) unless isAutoScale is
    /// set and a CanvasScaler is present.
    /// </summary>
    private Vector3 scale = Vector3.one;

    /*获取界面缩放比例*/

    public Vector3 GetScale()
    {
        return scale;
    }

    void Awake()
    {
        instance = this;
        // Used as a stack: the last element is the top panel.
        showUIList = new List<GameObject>();
        // Created here, not in Start, so a panel shown or hidden by another script's Awake or Start
        // finds the pool.
        PanelsPool = new Dictionary<string, GameObject>();
        // Keeps the manager, and with it the pool and stack, alive across scene loads.
        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(AlertTipPanel);
        var scaler = GetComponent<CanvasScaler>();
        if (scaler != null)
        {
            if (isAutoScale)
            {
                float with = scaler.referenceResolution.x;
                float height = scaler.referenceResolution.y;
                // Ratios of reference size to actual screen size. Example: reference 1920x1080 on
                // a 1920x1200 screen gives _with 1.0 and _height 0.9, so the first branch sets
                // scale to (1, 1, 1.11); equal ratios give (1, 1, 1).
                float _with = Convert.ToSingle(with / Screen.width);
                float _height = Convert.ToSingle(height / Screen.height);
                if (_with > _height)
                {
                    scale = new Vector3(1f, 1f, _with / _height);
                }
                else
                {
                    scale = new Vector3(_height / _with, 1f, 1f);
                }

                Log.e("UI缩放比例为：" + scale + "(" + _with + "/" + _height + ")");
            }
        }

        /*初始化默认弹出消息位置*/
        {
            // Replaces inspector values of zero or below so tips never start at or under the panel
            // origin or run for no time.
            if (defaultFromPos.y <= 0f)
            {
                defaultFromPos = new Vector3(0, 100f, 0);
            }

            if (defaultTopPos.y <= 0f)
            {
                defaultTopPos = new Vector3(0, 250f, 0);
            }

            if (defaultEndPos.y <= 0f)
            {
                defaultEndPos = new Vector3(0, 400f, 0);
            }

            if (defaultTime <= 0f)
            {
                defaultTime = 3f;
            }
        }

        // StartCoroutine runs the coroutine up to its first yield at once, so LoadAll executes
        // during Awake.
        StartCoroutine(PrepareImage());
    }

    IEnumerator PrepareImage()
    {
        ImageUtil.LoadAll();
        yield return 1;
    }

    void Update()
    {
        // Escape sends OnClose only to the top panel; Update does not pop the stack, so the entry
        // stays until something hides that panel.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (showUIList.Count > 0)
            {
                Log.d("Close Panel:" + showUIList[showUIList.Count - 1]);
                showUIList[showUIList.Count - 1].SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /*全局变量存储区*/
    public Transform UIRoot;

    //保存生成的panel容器
    private Dictionary<string, GameObject> PanelsPool;

    private List<GameObject> showUIList;

    /// <summary>
    /// Scratch reference to the panel last handled by ShowPanel or _ShowPanel; later steps in those
    /// methods read it rather than the pool.
    /// </summary>
    private GameObject tmpCurObject;

    private GameObject tmpObj;

    private void AddStack(GameObject obj)
    {
        // Ignores null and objects already listed, so re-showing a stacked panel leaves it at its
        // current position instead of moving it to the top.
        if (obj != null && !showUIList.Contains(obj))
        {
            showUIList.Add(obj);
        }
    }

    private void RemoveStack(GameObject obj)
    {
        if (showUIList.Contains(obj))
        {
            showUIList.Remove(obj);
        }
    }

    /*消息提示区*/
    public GameObject AlertTipPanel;
    public GameObject AlertTip;

    /// <summary>
    /// cache holds alert items free for reuse and showing holds those in use; items move between
    /// them through the callback passed to showTip.
    /// </summary>
    private List<UIAlertItem> cache = new List<UIAlertItem>();

    private List<UIAlertItem> showing = new List<UIAlertItem>();

    public void ShowAlertTip(string tip, float delayTime, float time, Vector3 fromPos, Vector3 toPos, Vector3 endPos)
    {
        UIAlertItem alert = null;
        // Reuses the oldest cached item before instantiating a new one from the AlertTip prefab.
        if (cache.Count > 0)
        {
            alert = cache[0];
            cache.RemoveAt(0);
        }

        if (alert == null)
        {
            var newAlert = Instantiate(AlertTip);
            newAlert.GetComponent<RectTransform>().SetParent(AlertTipPanel.transform);
            newAlert.transform.localScale = Vector3.one;
            // Adds UIAlertItem when the prefab lacks one, so alert is not null past this block.
            alert = newAlert.GetComponent<UIAlertItem>();
            if (alert == null)
            {
                alert = newAlert.AddComponent<UIAlertItem>();
            }
        }

        showing.Add(alert);
        // Staggers tips by how many are in use: with two already showing, the third gets 3 * 0.2 =
        // 0.6 seconds of delay.
        if (delayTime <= 0f)
        {
            delayTime = showing.Count * 0.2f;
        }

        // A true flag drops the item from showing; a false flag returns it to cache for reuse.
        alert.showTip(tip, delayTime, time, fromPos, toPos, endPos, (item, flag) =>
        {
            if (flag)
            {
                showing.Remove(item);
            }
            else
            {
                cache.Add(item);
            }
        });
    }

    /// <summary>
    /// 显示面板
    /// </summary>
    /// <param name="panelName"></param>
    public void ShowPanel(string panelName, int priority = 0)
    {
        ShowPanel(panelName, true, priority);
    }

    /// <summary>
    /// Loads or fetches the panel inactive, so it is pooled without being stacked or announced;
    /// priority -1 places it at z = +1.
    /// </summary>
    public void PrefarePanel(string panelName)
    {
        ShowPanel(panelName, false, -1);
    }

    private void ShowPanel(string panelName, bool isEnable, int priority)
    {
        /*从面板池中寻找*/
        if (PanelsPool.ContainsKey(panelName))
        {
            // Pool hit: the existing object is toggled and re-placed at z = -priority, e.g.
            // priority 3 gives local position (0, 0, -3).
            tmpCurObject = PanelsPool[panelName];
            tmpCurObject.SetActive(isEnable);

            tmpCurObject.transform.localPosition = Vector3.zero + Vector3.forward * (-priority);
        }

        /*生成一个新的预设到面板池*/
        else
        {
            // Pool miss: a missing prefab ends the call silently, with no event raised.
            var _object = Resources.Load(UIPrefabPath + panelName, typeof(GameObject)) as GameObject;
            if (_object == null)
            {
                return;
            }

            tmpCurObject = Instantiate(_object);
            tmpCurObject.transform.SetParent(UIRoot);
            tmpCurObject.transform.localScale = scale;
            tmpCurObject.transform.localPosition = Vector3.zero + Vector3.forward * (-priority); //保存在z轴上
            tmpCurObject.SetActive(isEnable);
            // Dictionary.Add throws on a duplicate key; the ContainsKey branch above keeps that
            // from happening here.
            PanelsPool.Add(panelName, tmpCurObject);

            //保存进大栈 (a panel prepared inactive stays off the stack)
            if (isEnable)
                AddStack(tmpCurObject);
        }

        if (isEnable)
        {
            if (tmpCurObject != null)
            {
                // Being the last sibling draws the panel above the other children of UIRoot.
                tmpCurObject.transform.SetAsLastSibling();
            }
        }

        // Also stacks panels taken from the pool; for a new panel this repeats the earlier
        // AddStack, which the duplicate check makes harmless.
        if (isEnable && PanelsPool[panelName] != null)
        {
            AddStack(PanelsPool[panelName]);
        }

        /*监听器通知*/
        if (isEnable)
        {
            // PanelEvent is raised only for shows that enable the panel.
            if (_PanelEvent != null)
            {
                _PanelEvent(panelName, true, showUIList);
            }
        }
    }

    /*从预设名称中获取预设路径名称*/
    private string GetPanelPrefabName(GameObject panel)
    {
        // Recovers the prefab name by cutting at the first parenthesis, e.g. "Shop(Clone)" becomes
        // "Shop"; a null panel gives an empty string.
        string result = "";
        if (panel != null)
        {
            result = panel.name;
            if (panel.name.Contains("("))
            {
                result = result.Substring(0, result.IndexOf("("));
            }
        }

        return result;
    }

    /// <summary>
    /// 隐藏一个面板
    /// </summary>
    /// <param name="panelName"></param>
    /// <param name="isDestroy"></param>
    public void HidePanel(string panelName, bool isDestroy = false)
    {
        GameObject panelObject;
        // Pooled panel: taken off the stack and deactivated; with isDestroy it also leaves the
        // pool, so a later show loads the prefab again.
        if (PanelsPool.ContainsKey(panelName))
        {
            panelObject = PanelsPool[panelName];

            //从大栈中移除
            RemoveStack(PanelsPool[panelName]);

            panelObject.SetActive(false);
            if (isDestroy)
            {
                PanelsPool.Remove(panelName);
                Destroy(panelObject);
            }
        }
        else if (UIRoot.FindChild(panelName) != null)
        {
            // Fallback for a direct child of UIRoot named exactly panelName, such as one placed in
            // the scene; instances made by this class carry a "(Clone)" suffix and are reached
            // through the pool. Pooling it lets later calls find it there.
            panelObject = UIRoot.FindChild(panelName).gameObject;
            panelObject.SetActive(false);
            PanelsPool.Add(panelName, panelObject);
            if (isDestroy)
            {
                PanelsPool.Remove(panelName);
                Destroy(panelObject);
            }
        }
        else
        {
            Log.d("Can't HidePanel : " + panelName + " Because it not exist!");
        }

        /*监听器通知*/
        if (_PanelEvent != null)
        {
            // Raised even when no panel was found.
            _PanelEvent(panelName, false, showUIList);
        }

        // Forces a full garbage collection after every hide.
        System.GC.Collect();
    }

    /// <summary>
    /// Shifts a panel's local x while keeping y and its z depth; a pooled panel is also taken off
    /// the stack and is not put back here.
    /// </summary>
    public void MovePanel(string panelName, float x)
    {
        GameObject panelObject = null;
        if (PanelsPool.ContainsKey(panelName))
        {
            panelObject = PanelsPool[panelName];

            //从大栈中移除
            RemoveStack(PanelsPool[panelName]);
        }
        else if (UIRoot.FindChild(panelName) != null)
        {
            panelObject = UIRoot.FindChild(panelName).gameObject;
        }
        else
        {
            Log.d("Can't MovePanel : " + panelName + " Because it not exist!");
        }

        if (panelObject != null)
        {
            panelObject.transform.localPosition = new Vector3(x, panelObject.transform.localPosition.y,
                panelObject.transform.localPosition.z);
        }
    }

    /*从PanelPool中获取预设*/
    public GameObject GetPanel(string panelName)
    {
        if (PanelsPool.ContainsKey(panelName))
        {
            return PanelsPool[panelName];
        }

        return null;
    }

    /*获取栈顶的预设*/
    public GameObject GetTopPanel()
    {
        if (showUIList.Count > 0)
        {
            return showUIList[showUIList.Count - 1];
        }

        return null;
    }

    /// <summary>
    /// topIndex counts down from the top: with three panels stacked, 0 gives index 2 and 1 gives
    /// index 1; a topIndex equal to or above the count gives null.
    /// </summary>
    public GameObject GetTopPanel(int topIndex)
    {
        if (showUIList.Count > topIndex)
        {
            return showUIList[showUIList.Count - 1 - topIndex];
        }

        return null;
    }

    /*获取父类容器*/
    public Transform GetContainerPanel(Transform obj)
    {
        // Climbs parents until reaching the direct child of UIRoot that contains obj, returning
        // obj itself when it is such a child; obj must lie under UIRoot.
        Transform parent = obj.transform;
        while (parent.parent != UIRoot)
        {
            parent = parent.parent;
        }

        return parent;
    }

    /*获取栈顶预设的Z坐标*/
    public int GetTopPanelZ()
    {
        tmpObj = GetTopPanel();
        if (tmpObj != null)
        {
            // Absolute z truncated to int: a panel at z -3 gives 3, a panel prepared at z +1 gives
            // 1; an empty stack gives 0.
            return (int) Mathf.Abs(tmpObj.transform.localPosition.z);
        }

        return 0;
    }

    public void CallPanelFunction(string panelName, string function, object param = null)
    {
        // Only pooled panels receive the message; a missing panel or method is ignored.
        GameObject go = GetPanel(panelName);
        if (go != null)
            go.SendMessage(function, param, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// One instance shared by all T; GetInterface casts it to whichever T is requested.
    /// </summary>
    public static object uiInterface = null;
    public static Type implType = null;

    /// <summary>
    /// 获取单例实例
    /// </summary>
    /// <returns></returns>
    public static T GetInterface<T>()
    {
        if (implType == null)
        {
            Log.d("You Must call <RegisterInterface> Before Get!");
        }

        // Created once through the registered type's parameterless constructor; with no
        // registration it logs and casts null to T.
        if (uiInterface == null && implType != null)
        {
            uiInterface = implType.GetConstructor(Type.EmptyTypes).Invoke(null);
        }

        return (T) uiInterface;
    }

    /// <summary>
    /// 注册实现类型
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public static void RegisterInterface<T>()
    {
        // Only stores the type; an instance already created stays cached, so registering another
        // type afterwards does not change what GetInterface returns.
        implType = typeof(T);
    }

    #region 以下内容为与面板生命周期绑定的函数

    /// <summary>
    /// Public wrapper over the private event, so outside code can only subscribe or unsubscribe;
    /// listeners receive the panel name, a show flag and the live stack list.
    /// </summary>
    public event OnPanelEvent PanelEvent
    {
        add { _PanelEvent += value; }
        remove { _PanelEvent -= value; }
    }

    private event OnPanelEvent _PanelEvent;

    internal BaseLTPanel _ShowPanel(string panelName, Bundle bundle)
    {
        BaseLTPanel baseLtPanel = null;
        bool isDoBack = false;
        bool isEnable = true;
        // Defaults are enabled and priority -1, which unlike ShowPanel leaves the panel at z = 0,
        // because only non-negative priorities shift it.
        int priority = -1;

        if (bundle != null)
        {
            isEnable = bundle.GetParam("BASIC_IS_ENABLE", true);
            priority = bundle.GetParam("BASIC_Z_ORDER", -1);
        }

        // The top panel is captured before any change so it can be sent OnBack once the requested
        // panel is in place.
        GameObject topPanel = GetTopPanel();
        BaseLTPanel topBaseLTPanel =
            topPanel == null ? null : topPanel.GetComponent<BaseLTPanel>();

        var position = Vector3.zero;
        if (priority >= 0)
        {
            position += Vector3.forward * (-priority);
        }
        if (PanelsPool.ContainsKey(panelName))
        {
	        /*从面板池中寻找*/
            tmpCurObject = PanelsPool[panelName];
            baseLtPanel = tmpCurObject.GetComponent<BaseLTPanel>();
            bool allowChange = bundle != null && bundle.allowVisiableChangeAtAniState;
            // A pooled panel still playing its exit animation is returned unchanged unless the
            // bundle sets allowVisiableChangeAtAniState.
            if (!allowChange && baseLtPanel != null && baseLtPanel.IsPlayExitAni)
            {
                Log.w("该面板还处于关闭动画中，不能执行显示操作");
                return baseLtPanel;
            }

            // With that flag set, a panel playing either animation keeps its current position;
            // otherwise it is moved to the computed position.
            if (allowChange && baseLtPanel != null &&
                (baseLtPanel.IsPlayEnterAni || baseLtPanel.IsPlayExitAni))
            {
            }
            else
            {
                tmpCurObject.transform.localPosition = position;
            }

            tmpCurObject.SetActive(isEnable);
        }
        else
        {
            // A newly loaded panel sends OnBack to the previous top but gets no OnFront itself; it
            // receives OnCreate here and OnResume below.
            isDoBack = true;
           
            /*生成一个新的预设到面板池*/
            {
                var _object = Resources.Load(UIPrefabPath + panelName, typeof(GameObject)) as GameObject;
                if (_object == null)
                {
                    return baseLtPanel;
                }
                tmpCurObject = Instantiate(_object);
                baseLtPanel = tmpCurObject.GetComponent<BaseLTPanel>();
                if (baseLtPanel != null)
                {
                    // OnCreate runs on the fresh instance before it is parented, scaled or
                    // activated.
                    baseLtPanel.OnCreate(bundle);
                }

                tmpCurObject.transform.SetParent(UIRoot);
                tmpCurObject.transform.localScale = scale;
                tmpCurObject.transform.localPosition = position; //保存在z轴上
                tmpCurObject.SetActive(isEnable);
                PanelsPool.Add(panelName, tmpCurObject);

                //保存进大栈 (a panel shown inactive stays off the stack)
                if (isEnable)
                    AddStack(tmpCurObject);
            }
        }

        if (baseLtPanel == null)
        {
            baseLtPanel = tmpCurObject.GetComponent<BaseLTPanel>();
        }

        if (isDoBack)
        {
            if (topBaseLTPanel != null)
            {
                topBaseLTPanel.OnBack();
            }
        }
        else
        {
            // A pooled panel that is not already on top swaps focus, old top OnBack and this one
            // OnFront; re-showing the top panel skips both.
            if (topPanel != tmpCurObject)
            {
                if (topBaseLTPanel != null)
                {
                    topBaseLTPanel.OnBack();
                }

                if (baseLtPanel != null)
                {
                    baseLtPanel.OnFront();
                }
            }
        }

        if (isEnable)
        {
            if (tmpCurObject != null)
            {
                if (baseLtPanel != null)
                {
                    // Every enabled show, new or pooled, hands over the bundle and then calls
                    // OnResume.
                    baseLtPanel.SetBundle(bundle);
                    baseLtPanel.OnResume();
                }

                tmpCurObject.transform.SetAsLastSibling();
            }
        }

        // The null test uses Unity's object comparison, which treats a destroyed object as null.
        if (isEnable && PanelsPool[panelName] != null)
        {
            AddStack(PanelsPool[panelName]);
        }

        return baseLtPanel;
    }

    /// <summary>
    /// 隐藏一个面板
    /// </summary>
    /// <param name="panelName"></param>
    /// <param name="isDestroy"></param>
    internal void _HidePanel(string panelName, bool isDestroy = false)
    {
        BaseLTPanel baseLtPanel = null;
        bool isSuccess = true;

        GameObject panelObject;
        if (PanelsPool.ContainsKey(panelName))
        {
            panelObject = PanelsPool[panelName];

            //从大栈中移除
            RemoveStack(PanelsPool[panelName]);

            panelObject.SetActive(false);
            // OnPause follows deactivation, and with isDestroy OnFinish follows OnPause before
            // Destroy, which Unity carries out at the end of the frame.
            baseLtPanel = panelObject.GetComponent<BaseLTPanel>();
            if (baseLtPanel != null)
            {
                panelObject.SetActive(false);
                //强行关闭正在工作的预设
                baseLtPanel.OnPause();
            }

            if (isDestroy)
            {
                if (baseLtPanel != null)
                {
                    baseLtPanel.OnFinish();
                }

                PanelsPool.Remove(panelName);
                Destroy(panelObject);
            }
        }
        else if (UIRoot.FindChild(panelName) != null)
        {
            // Scene-child fallback: deactivated, pooled and paused, without touching the stack.
            panelObject = UIRoot.FindChild(panelName).gameObject;
            panelObject.SetActive(false);
            PanelsPool.Add(panelName, panelObject);
            baseLtPanel = panelObject.GetComponent<BaseLTPanel>();
            if (baseLtPanel != null)
            {
                baseLtPanel.OnPause();
            }

            if (isDestroy)
            {
                if (baseLtPanel != null)
                {
                    baseLtPanel.OnFinish();
                }

                PanelsPool.Remove(panelName);
                Destroy(panelObject);
            }
        }
        else
        {
            isSuccess = false;
            Log.d("Can't HidePanel : " + panelName + " Because it not exist!");
        }

        // After a successful hide the panel now on top gets OnFront, even when it was already on
        // top before the call.
        if (isSuccess)
        {
            GameObject newTopPanel = GetTopPanel();
            BaseLTPanel topBaseLTPanel =
                newTopPanel == null ? null : newTopPanel.GetComponent<BaseLTPanel>();
            if (topBaseLTPanel != null)
            {
                topBaseLTPanel.OnFront();
            }
        }

        System.GC.Collect();
    }

    #endregion 以下内容为与面板生命周期绑定的函数
}
