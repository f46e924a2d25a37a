/*
 * Drives remote-control focus navigation across a stack of IptvPanel windows. Each frame it polls
 * the confirm and arrow keys, moves a selected index within the current panel's buttonList, and
 * places one shared pointer object over that control. InitButtons appends a panel to panelList and
 * makes it current, and outPanel removes a panel and falls back to the last remaining entry.
 * Directional moves pick the nearest enabled control by comparing positions in the panel's local
 * space, with yOffsetMax deciding whether two controls share a row. Per-key flags separate the
 * first frame of a press, which moves focus, from later held frames, which only forward a hold
 * callback to the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// IPTV电视遥控器交互管理器.
/// </summary>
public class IptvManager : MonoBehaviour
{
    /// <summary>
    /// 单例.
    /// </summary>
    public static IptvManager Instance;

    /// <summary>
    /// Used only by CheckUIComponentVisible to project world positions into this camera's viewport.
    /// </summary>
    public Camera UICamera;	///< UI摄像机

    /// <summary>
    /// Instantiated at most once by setFingerTip; that single instance is then reparented into
    /// whichever panel is current.
    /// </summary>
    public GameObject fingerPrefab; ///< 手指引导预设元件

    /// <summary>
    /// Panel that receives key input and whose buttonList curButtonID indexes; set by InitButtons
    /// and outPanel.
    /// </summary>
    private IptvPanel CurrentPanel;	///< 当前指向的UI窗口

    /// <summary>
    /// In Left and Right, controls whose local y differs by more than this are skipped as another
    /// row; in Up and Down, a control must be more than this above or below to count. With 20, a
    /// button 15 units higher is on the same row for Left and Right and is ignored by Up.
    /// </summary>
    public float yOffsetMax = 20;	//< 最大进位的Y轴偏移值

    /// <summary>
    /// Index into CurrentPanel.buttonList, or -1 when RefreshButtonID found no enabled control;
    /// MainControl retries the lookup every frame while it is -1.
    /// </summary>
    private int curButtonID;	  ///< 当前指向的控件物体id

    /// <summary>
    /// Shared pointer instance, created lazily in setFingerTip and moved between panels' finger
    /// containers.
    /// </summary>
    private GameObject finger;	  ///< 手指引导游戏物体

    /// <summary>
    /// Returns the same list object as panelList, so callers can change its contents through it.
    /// </summary>
    public List<PanelInfo> PanelList
    {
        get { return panelList; }
    }
    /// <summary>
    /// 按钮索引列表.
    /// </summary>
    public List<PanelInfo> panelList = new List<PanelInfo>();

    /// <summary>
    /// Instance is whichever IptvManager ran Awake last; a later instance overwrites an earlier
    /// one.
    /// </summary>
    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 添加新窗口
    /// </summary>
    /// <param name="panel">窗口脚本.</param>
    /// <param name="showFinger">是否显示指针.</param>
    public void InitButtons(IptvPanel panel, bool showFinger = true)
    {
        // The new panel is appended and made current, so the last entry of panelList is the one
        // outPanel falls back to after later panels close.
        PanelInfo info = new PanelInfo();

        info.CurrentPanel = panel;
        info.IsShowFinger = showFinger;

        panelList.Add(info);

        CurrentPanel = panel;

        // The container is created once per panel as a child with identity local transform, so a
        // position computed with the panel's InverseTransformPoint can be used directly as the
        // finger's local position inside it.
        if (CurrentPanel.fingerContainer == null)
        {
            CurrentPanel.fingerContainer = new GameObject("FingerContainer");

            CurrentPanel.fingerContainer.transform.parent = CurrentPanel.transform;
            CurrentPanel.fingerContainer.transform.localPosition = Vector3.zero;
            CurrentPanel.fingerContainer.transform.localRotation = Quaternion.identity;
            CurrentPanel.fingerContainer.transform.localScale = Vector3.one;
            CurrentPanel.fingerContainer.SetActive(true);
        }

        // Must run before setFingerTip, which only places the finger when curButtonID is a valid
        // index.
        RefreshButtonID();

        if (showFinger)
            setFingerTip();
        else
            HideFingerTip();

    }

    /// <summary>
    /// Chooses defaultButtonIndex when CheckButtonEnable accepts it, otherwise the first enabled
    /// index in list order, otherwise -1. If default 2 is disabled and index 0 is disabled but 1 is
    /// enabled, the result is 1. With no current panel it returns early and leaves curButtonID as
    /// it was.
    /// </summary>
    public void RefreshButtonID()
    {
        if (CurrentPanel == null) return;
        curButtonID = -1;
        if (CurrentPanel.CheckButtonEnable(CurrentPanel.defaultButtonIndex))
        {
            curButtonID = CurrentPanel.defaultButtonIndex;
        }
        else
        {
            for (int i = 0; i < CurrentPanel.buttonList.Count; i++)
            {
                if (CurrentPanel.CheckButtonEnable(i))
                {
                    curButtonID = i;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Only the first entry whose panel is pe by reference is removed; if pe is not in the list
    /// nothing is removed, but the finger is still hidden and the last entry still re-selected.
    /// </summary>
    public void outPanel(IptvPanel pe)
    {
        for (int i = 0; i < panelList.Count; i++)
        {
            if (panelList[i].CurrentPanel == pe)
            {
                panelList.Remove(panelList[i]);
                break;
            }
        }

        if(finger!=null)
        {
            // Moves the finger out of the current panel's container before hiding it, so the
            // shared instance no longer sits inside that panel's hierarchy; if that panel were
            // destroyed, its children would be destroyed with it.
            finger.transform.parent = CurrentPanel.transform.parent;
            finger.SetActive(false);
        }

        // Focus returns to the last remaining entry; the finger is shown again only when that
        // entry asked for it, otherwise it stays hidden from the step above.
        if (panelList.Count > 0)
        {
            CurrentPanel = panelList[panelList.Count - 1].CurrentPanel;

            RefreshButtonID();

            if (panelList[panelList.Count - 1].IsShowFinger)
            {
                ReSetFingerTip();
            }
        }
    }

    /// <summary>
    /// 重置指针的位置
    /// </summary>
    public void ReSetFingerTip()
    {
        // Unlike setFingerTip this never instantiates: it only moves a finger that already exists.
        if (finger == null || CurrentPanel == null) return;
        if (CurrentPanel.buttonList.Count > 0)
        {
            setFingerTip();
        }
    }

    /// <summary>
    /// 设置指针.
    /// </summary>
    public void setFingerTip()
    {
        // Does nothing when no prefab is assigned or curButtonID is -1 or past the end of
        // buttonList, so callers need not check first.
        if (fingerPrefab != null && curButtonID >= 0 && curButtonID < CurrentPanel.buttonList.Count)
        {
            if (finger == null)
                finger = Instantiate(fingerPrefab);
                
            finger.transform.parent = CurrentPanel.fingerContainer.transform;
            // The button's world position is converted to the panel's local space, which equals
            // the container's local space because of the identity transform set in InitButtons.
            finger.transform.localPosition = CurrentPanel.transform.InverseTransformPoint(CurrentPanel.buttonList[curButtonID].transform.position);
            finger.transform.localScale = Vector3.one;
            finger.SetActive(true);

            // Making the container the last child of the panel draws it after, and so on top of,
            // the panel's other UI children.
            CurrentPanel.fingerContainer.transform.SetSiblingIndex(CurrentPanel.transform.childCount - 1);
        }
    }

    public void HideFingerTip()
    {
        if (finger == null) return;
        finger.SetActive(false);
    }

    /// <summary>
    /// 确定键事件处理.
    /// </summary>
    private void onConfirmStart()
    {
        // Called on every frame the confirm key is down: the first frame runs the press logic,
        // later frames only call OnHoldConfirm until onConfirmEnded clears the flag.
        if (CurrentPanel == null)
        {
            return;
        }

        if (isConfirmTouched)
        {
            CurrentPanel.OnHoldConfirm();
        }
        else
        {
            isConfirmTouched = true;//按下enter

			// A true return from OnPressedConfirm means the panel handled the key itself and the
			// default click is skipped; it is also skipped when CheckButtonEnable rejects
			// curButtonID.
			if (CurrentPanel.OnPressedConfirm() || !CurrentPanel.CheckButtonEnable(curButtonID))
            {
                return;
            }

            // Buttons are routed through LevelUIItemClick and Toggles are flipped directly; any
            // other control type in buttonList gets no default action.
            if (CurrentPanel.buttonList[curButtonID] is UnityEngine.UI.Button)
            {
                GameHelperManager.instance.bearUIInf.LevelUIItemClick((UnityEngine.UI.Button)CurrentPanel.buttonList[curButtonID]);
            }
            else if (CurrentPanel.buttonList[curButtonID] is UnityEngine.UI.Toggle)
            {
                UnityEngine.UI.Toggle toggle = (UnityEngine.UI.Toggle)CurrentPanel.buttonList[curButtonID];
                toggle.isOn = !toggle.isOn;
            }

			// If the click disabled or hid the focused control, focus moves to the fallback from
			// RefreshButtonID and the finger follows when the top entry shows it.
			if (!CurrentPanel.CheckButtonEnable (curButtonID))
			{
				RefreshButtonID ();

				if (curButtonID >= 0 && panelList [panelList.Count - 1].IsShowFinger) {
					setFingerTip ();
				}

			}
        }
    }
    /// <summary>
    /// 确定键抬起事件.
    /// </summary>
    private void onConfirmEnded()
    {
        // A release without a recorded press is ignored.
        if (!isConfirmTouched)
        {
            return;
        }
		isConfirmTouched = false;
    }

    /// <summary>
    /// 撤销键按下事件
    /// </summary>
    private void onCancelStart()
    {
        if (CurrentPanel != null)
        {
            CurrentPanel.Cancel();
        }
    }

    /// <summary>
    /// 左键按下事件
    /// </summary>
    private void onLeftStart()
    {
        // Same pattern as confirm: the first frame of the press moves focus with Left, and later
        // held frames only call OnHoldLeft, so holding the key does not repeat the move.
        if (CurrentPanel == null)
        {
            return;
        }

        if (isLeftTouched)
        {
            CurrentPanel.OnHoldLeft();
        }
        else
        {
            isLeftTouched = true;
            // A true return from OnPressedLeft means the panel consumed the key and focus stays
            // where it is.
            if (CurrentPanel.OnPressedLeft() || !CurrentPanel.CheckButtonEnable(curButtonID))
            {
                return;
            }

            Left();

            // The finger is placed again even when Left kept the same index.
            if (panelList.Count > 0 && panelList[panelList.Count - 1].IsShowFinger)
            {
                setFingerTip();
            }

        }
    }

    /// <summary>
    /// 左键抬起事件
    /// </summary>
    private void onLeftEnded()
    {
        isLeftTouched = false;
    }

    /// <summary>
    /// 右键按下事件
    /// </summary>
    private void onRightStart()
    {
        if (CurrentPanel == null)
        {
            return;
        }

        // Holding right forwards OnHoldRight only; movement happens once per press.
        if (isRightTouched)
        {
            CurrentPanel.OnHoldRight();
        }
        else
        {
            isRightTouched = true;
            if (CurrentPanel.OnPressedRight() || !CurrentPanel.CheckButtonEnable(curButtonID))
            {
                return;
            }

            Right();

            if (panelList.Count > 0 && panelList[panelList.Count - 1].IsShowFinger)
            {
                setFingerTip();
            }
        }
    }

    /// <summary>
    /// 右键抬起事件
    /// </summary>
    private void onRightEnded()
    {
        isRightTouched = false;
    }

    /// <summary>
    /// 上方向按下事件
    /// </summary>
    private void onUpStart()
    {
        if (CurrentPanel == null)
        {
            return;
        }

        if (isUpTouched)
        {
            CurrentPanel.OnHoldUp();
        }
        else
        {
            // The flag is set before OnPressedUp is checked, so a press the panel consumes still
            // turns later frames into hold calls.
            isUpTouched = true;

            if (CurrentPanel.OnPressedUp() || !CurrentPanel.CheckButtonEnable(curButtonID))
            {
                return;
            }

            Up();

            if (panelList.Count > 0 && panelList[panelList.Count - 1].IsShowFinger)
            {
                setFingerTip();
            }
        }
    }
    /// <summary>
    /// 上方向抬起事件
    /// </summary>
    private void onUpEnded()
    {
        isUpTouched = false;
    }
    /// <summary>
    /// 下方向按下事件
    /// </summary>
    private void onDownStart()
    {
        if (CurrentPanel == null)
        {
            return;
        }

        if (isDownTouched)
        {
            CurrentPanel.OnHoldDown();
        }
        else
        {
            isDownTouched = true;
            if (CurrentPanel.OnPressedDown() || !CurrentPanel.CheckButtonEnable(curButtonID))
            {
                return;
            }

            Down();

            if (panelList.Count > 0 && panelList[panelList.Count - 1].IsShowFinger)
            {
                setFingerTip();
            }
        }
    }

    /// <summary>
    /// 下方向抬起事件
    /// </summary>
    private void onDownEnded()
    {
        isDownTouched = false;
    }

    /// <summary>
    /// 向左切换指针.
    /// </summary>
    private void Left()
    {
        // Among enabled controls within yOffsetMax vertically, picks the one with the largest
        // non-positive x offset, the nearest at or left of the current control. Current at x 100
        // with same-row candidates at 40 and 80: 40 is accepted first with offset -60, then 80
        // wins with -20. If none qualifies, the current index is kept.
        Vector2 pos = CurrentPanel.transform.InverseTransformPoint(CurrentPanel.buttonList[curButtonID].transform.position);

        int id = curButtonID;
        // Until a candidate is accepted, id still equals curButtonID, which marks no choice yet;
        // that check lets the first candidate win regardless of minValue.
        float minValue = 0;

        float offset;

        for (int i = 0; i < CurrentPanel.buttonList.Count; i++)
        {
            if (i == curButtonID)
                continue;

            if (!CurrentPanel.CheckButtonEnable(i))
            {
                continue;
            }
            Vector2 pos1 = CurrentPanel.transform.InverseTransformPoint(CurrentPanel.buttonList[i].transform.position);
            offset = pos1.x - pos.x;

            if (Mathf.Abs(pos1.y - pos.y) > yOffsetMax)
                continue;

            if (offset <= 0 && (id == curButtonID || offset > minValue))
            {
                minValue = offset;
                id = i;
            }
        }

        curButtonID = id;
    }

    /// <summary>
    /// 向右切换指针.
    /// </summary>
    private void Right()
    {
        // Mirror of Left choosing the smallest strictly positive x offset; from x 100, candidates
        // at 130 and 180 give 130. A control at the same x is accepted by Left but not here.
        Vector2 pos = CurrentPanel.transform.InverseTransformPoint(CurrentPanel.buttonList[curButtonID].transform.position);

        int id = curButtonID;
        float minValue = 0;

        float offset;

        for (int i = 0; i < CurrentPanel.buttonList.Count; i++)
        {
            if (i == curButtonID)
                continue;

            if (!CurrentPanel.CheckButtonEnable(i))
            {
                continue;
            }

            Vector2 pos1 = CurrentPanel.transform.InverseTransformPoint(CurrentPanel.buttonList[i].transform.position);
            offset = pos1.x - pos.x;

            if (Mathf.Abs(pos1.y - pos.y) > yOffsetMax)
                continue;

            if (offset > 0 && (id == curButtonID || offset < minValue))
            {
                minValue = offset;
                id = i;
            }
        }

        curButtonID = id;
    }


    /// <summary>
    /// 向上切换指针.
    /// </summary>
    private void Up()
    {
        // First finds the nearest row above: the enabled control whose y offset exceeds yOffsetMax
        // by the least. Then among controls no more than yOffsetMax above that row it takes the
        // smallest horizontal distance. From (0,0) with yOffsetMax 20: A(200,50), B(10,65),
        // C(0,120). The first pass picks A at 50; B is 15 above A's row and 10 away horizontally,
        // so B wins; C is 70 above and skipped.
        Vector2 pos = CurrentPanel.transform.InverseTransformPoint(CurrentPanel.buttonList[curButtonID].transform.position);

        int id = curButtonID;
        float minValue = 0;

        float offset;

        // Keeps the positions of every candidate from the first pass for the horizontal comparison
        // in the second.
        Dictionary<int, Vector2> TempDic = new Dictionary<int, Vector2>();

        for (int i = 0; i < CurrentPanel.buttonList.Count; i++)
        {
            if (i == curButtonID)
                continue;

            if (!CurrentPanel.CheckButtonEnable(i))
            {
                continue;
            }

            Vector2 pos1 = CurrentPanel.transform.InverseTransformPoint(CurrentPanel.buttonList[i].transform.position);

            offset = pos1.y - pos.y;

            if (offset > yOffsetMax)
            {
                TempDic.Add(i, pos1);

                if (id == curButtonID || offset < minValue)
                {
                    minValue = offset;
                    id = i;
                }
            }
        }


        if (id != curButtonID)
        {
            float minValue2 = Mathf.Abs(TempDic[id].x - pos.x);
            // The first-pass winner is the default result, so it is removed to avoid comparing it
            // with itself.
            TempDic.Remove(id);
            List<int> IDlist = new List<int>(TempDic.Keys);
            for (int i = 0; i < IDlist.Count; i++)
            {
                if (TempDic[IDlist[i]].y - pos.y - minValue > yOffsetMax) continue;
                float tempV = Mathf.Abs(TempDic[IDlist[i]].x - pos.x);
                if (tempV < minValue2)
                {
                    minValue2 = tempV;
                    id = IDlist[i];
                }
            }
        }



        curButtonID = id;
    }

    /// <summary>
    /// 向下切换指针.
    /// </summary>
    private void Down()
    {
        // Mirror of Up: candidates must lie more than yOffsetMax below, the first pass takes the
        // offset closest to zero, and the second pass keeps controls no more than yOffsetMax below
        // that row and picks the smallest horizontal distance.
        Vector2 pos = CurrentPanel.transform.InverseTransformPoint(CurrentPanel.buttonList[curButtonID].transform.position);

        int id = curButtonID;
        float minValue = 0;

        float offset;

        Dictionary<int, Vector2> TempDic = new Dictionary<int, Vector2>();

        for (int i = 0; i < CurrentPanel.buttonList.Count; i++)
        {
            if (i == curButtonID)
                continue;

            if (!CurrentPanel.CheckButtonEnable(i))
            {
                continue;
            }

            Vector2 pos1 = CurrentPanel.transform.InverseTransformPoint(CurrentPanel.buttonList[i].transform.position);
            offset = pos1.y - pos.y;
            if (offset < -yOffsetMax)
            {
                TempDic.Add(i, pos1);

                if (id == curButtonID || offset > minValue)
                {
                    minValue = offset;
                    id = i;
                }
            }
        }

        if (id != curButtonID)
        {
            float minValue2 = Mathf.Abs(TempDic[id].x - pos.x);
            TempDic.Remove(id);
            List<int> IDlist = new List<int>(TempDic.Keys);
            for (int i = 0; i < IDlist.Count; i++)
            {
                // minValue minus the candidate's offset is how far that candidate lies below the
                // nearest row.
                if (minValue - (TempDic[IDlist[i]].y - pos.y) > yOffsetMax) continue;
                float tempV = Mathf.Abs(TempDic[IDlist[i]].x - pos.x);
                if (tempV < minValue2)
                {
                    minValue2 = tempV;
                    id = IDlist[i];
                }
            }
        }

        curButtonID = id;
    }


    /// <summary>
    /// Each frame first keeps focus valid, then polls keys: a missing selection is retried, a
    /// deactivated focused control (itself or through a parent) triggers a new choice, and
    /// otherwise the finger is moved to the control's current position.
    /// </summary>
    private void MainControl()
    {
        if (CurrentPanel != null && CurrentPanel.buttonList.Count > 0)
        {
            if (curButtonID == -1)
            {
                RefreshButtonID();

                if (curButtonID >= 0 && panelList[panelList.Count - 1].IsShowFinger)
                {
                    setFingerTip();
                }
            }
            else
            {
                if (!CurrentPanel.buttonList[curButtonID].gameObject.activeSelf || !CurrentPanel.buttonList[curButtonID].gameObject.activeInHierarchy)
                {
                    RefreshButtonID();

                    if (curButtonID >= 0 && panelList[panelList.Count - 1].IsShowFinger)
                    {
                        setFingerTip();
                    }
                }
                else if (finger != null)
                {
                    // Keeps the finger on a control whose position changes while it stays focused.
                    finger.transform.localPosition = CurrentPanel.transform.InverseTransformPoint(CurrentPanel.buttonList[curButtonID].transform.position);
                }
            }
        }

		// GetKey is true on every frame a key is held, which is why the start handlers keep their
		// own flags; several keys, including raw key code 10, all act as confirm.
		if (Input.GetKey(KeyCode.Joystick1Button0) || Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.JoystickButton0) || Input.GetKey((KeyCode)10))
        {
            onConfirmStart();
        }

		// The release clears the flag so the next press runs the press logic again.
		if (Input.GetKeyUp(KeyCode.Joystick1Button0) || Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.JoystickButton0) || Input.GetKeyUp((KeyCode)10))
        {
            onConfirmEnded();
        }


		// Arrow keys are handled in a fixed order, so pressing two arrows on the same frame runs
		// two moves in that frame.
		if (Input.GetKey (KeyCode.UpArrow)) 
		{
			onUpStart ();
		}

		if (Input.GetKeyUp (KeyCode.UpArrow)) 
		{
			onUpEnded ();
		}

		if (Input.GetKey (KeyCode.DownArrow)) 
		{
			onDownStart ();
		}

		if (Input.GetKeyUp (KeyCode.DownArrow)) 
		{
			onDownEnded ();
		}

		if (Input.GetKey (KeyCode.LeftArrow)) 
		{
			onLeftStart ();
		}

		if (Input.GetKeyUp (KeyCode.LeftArrow)) 
		{
			onLeftEnded ();
		}

		if (Input.GetKey (KeyCode.RightArrow)) 
		{
			onRightStart ();
		}

		if (Input.GetKeyUp (KeyCode.RightArrow)) 
		{
			onRightEnded ();
		}

    }

	// Update is called once per frame
	void Update () 
	{
        MainControl();
	}

    /// <summary>
    /// WorldToViewportPoint gives coordinates where 0 to 1 covers the camera's view, and the
    /// camera's normalized rect is tested against its x and y; with a full-screen rect a point at
    /// viewport (1.2, 0.5) returns false.
    /// </summary>
    public bool CheckUIComponentVisible(Vector3 worldPos)
    {
        return UICamera.rect.Contains(UICamera.WorldToViewportPoint(worldPos));
    }

    /// <summary>
    /// Each flag is true from the first frame its key is seen down until that key's release is
    /// seen.
    /// </summary>
    private bool isConfirmTouched = false;
    private bool isCancelTouched = false;
    private bool isLeftTouched = false;
    private bool isRightTouched = false;
    private bool isUpTouched = false;
    private bool isDownTouched = false;
}

/// <summary>
/// 窗口信息.
/// </summary>
public class PanelInfo
{
    /// <summary>
    /// 当前窗口.
    /// </summary>
    public IptvPanel CurrentPanel;
    /// <summary>
    /// 是否显示指针.
    /// </summary>
    public bool IsShowFinger = true;
}
