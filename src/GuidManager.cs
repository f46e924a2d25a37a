/*
 * Runs a step-by-step tutorial over existing UI: each GuidStep names a button area and its button,
 * and the manager places one shared finger object beside that button, plus a dimming mask on
 * masked steps, and raises them in draw order. Clicking the step's button is what advances it:
 * OnButtonClicked unhooks itself and calls ShowNextStep, which shows steps[curStep] and then
 * increments curStep. Completion is stored through PlayerUtils under "isGuide" plus tag, so
 * TryGuid skips a tutorial already marked done. CanvasGameobject must be set for masked steps, and
 * rootCanvas must be set for SortOrder mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class GuidManager : MonoBehaviour {

    /// <summary>
    /// Used in Default sort mode only: when true, every ancestor of the button area up to
    /// CanvasGameobject is also moved last among its siblings.
    /// </summary>
    public bool isSortAllParent = true;

    /// <summary>
    /// When true, Awake looks up rootCanvas and calls TryGuid itself; otherwise the caller must
    /// call TryGuid, and must assign rootCanvas if SortOrder mode is used.
    /// </summary>
    public bool GuideOnAwake = true;

    /// <summary>
    /// Compared in OnButtonClicked with curStep, which already counts the step on screen, so a
    /// value of 2 saves completion when the second step's button is clicked; the remaining steps
    /// still run this session.
    /// </summary>
    public int GuidOverStep = 0;//0为智能判断引导状态,大于0则为执行该步时引导直接结束，-1为第一步开始的时候直接认为引导结束，无论是否开启过

    /// <summary>
    /// When true, setGuideOver saves nothing, so TryGuid shows the tutorial on every run.
    /// </summary>
    public bool IsAlwaysGuid = false;    //是否一直引导

    /// <summary>
    /// Also stops Update from moving the finger each frame, so the tween is not overwritten.
    /// </summary>
    public bool IsFingerPlayAnim = false;//手指第一次点击是否播放动画
    public Vector3 m_FingerScale = new Vector3(1.5f, 1.5f, 1.5f);
    public float m_FingerAnimTime = 1.0f;

    public Canvas rootCanvas;
    public SortIndexType SortType;
    public GameObject spFingerPrefab;
    public GameObject BackgroundMaskPrefab;
    public Vector3 BackgroundMaskOffset;
    
    /// <summary>
    /// Stop point of the ancestor walk in Default mode, and the shared parent of the mask, finger
    /// and button area in Canvas mode.
    /// </summary>
    public RectTransform CanvasGameobject;
    /// <summary>
    /// Suffix of the completion key, so each tutorial keeps its own flag; for example, tag "Shop"
    /// uses key "isGuideShop".
    /// </summary>
    public string tag;

    public List<GuidStep> steps;

    [HideInInspector]
    public int curStep = 0;
    private bool isGuid = false;


    /// <summary>
    /// Read only when IsFingerPlayAnim is set, as the tween's starting local position.
    /// </summary>
    public Vector3 m_FingerStartPos;
    /// <summary>
    /// Created from its prefab on first use, then reused and toggled for every step.
    /// </summary>
    private GameObject spFinger;
    private GameObject BackgroundMask;

    /// <summary>
    /// Set by ShowNextStep before the finger is first created, so Update, which runs only while the
    /// finger is active, always finds a step here.
    /// </summary>
    private GuidStep curStepItme;
    private int curOrder;
    public void Awake()
    {
        if (GuideOnAwake)
        {
            rootCanvas = UIHelpGetCanvas.GetCanvas();
            TryGuid();
        }        
    }

    public void TryGuid()
    {
        // Only a tutorial whose flag is 0 or missing starts; with GuidOverStep -1 the flag is
        // saved first, so later runs skip it, yet all steps still show now.
        if (PlayerUtils.GetInt("isGuide" + tag, 0) == 0)//未引导
        {
            if(GuidOverStep == -1)
            {
                setGuideOver();//一开始就标记为引导过
            }
            ShowNextStep();
        }
    }

    void Start()
    {
        
    }
   
    [ContextMenu("下一步")]
    public bool ShowNextStep()
    {

        if (!isGuidFinished())
        {
            isGuid = true;
            curStepItme = steps[curStep];

            // The mask and finger are created or reactivated here, and only positioned further
            // down.
            if (curStepItme.isMask)
            {
                ShowBackgroundMask();
            }
            ShowFinger();

            // Removed again in OnButtonClicked or ShowNextStep(int), so one click advances exactly
            // one step.
            curStepItme.GuideButton.onClick.AddListener(OnButtonClicked);

            // Unmasked steps skip the draw-order work: the finger sits under the button's parent
            // at fingerOffect, and Update then adds the area's local position each frame unless
            // IsFingerPlayAnim is set.
            if (!curStepItme.isMask)
            {
                if(BackgroundMask!=null)
                {
                    BackgroundMask.gameObject.SetActive(false);
                }
                spFinger.transform.SetParent(curStepItme.GuideButtonArea.parent);
                spFinger.transform.localScale = Vector3.one;
                spFinger.transform.localPosition = curStepItme.fingerOffect;
                spFinger.transform.SetAsLastSibling();
            }
            else
            {
                switch (SortType)
                {
                    case SortIndexType.Default:
                        
                        if (isSortAllParent)
                        {
                            // Walks from the area's parent up to CanvasGameobject, excluding it,
                            // so the whole branch draws above its siblings; if CanvasGameobject is
                            // not an ancestor, the walk runs up to the scene root.
                            Transform tempTransform = curStepItme.GuideButtonArea.parent;
                            while (tempTransform != null && tempTransform != CanvasGameobject.transform)
                            {
                                tempTransform.SetAsLastSibling();
                                tempTransform = tempTransform.parent;
                            }
                        }
                        if (curStepItme.isMask)
                        {
                            BackgroundMask.SetActive(true);
                            BackgroundMask.transform.SetParent(curStepItme.GuideButtonArea.parent);
                            BackgroundMask.transform.localScale = Vector3.one;
                            BackgroundMask.transform.localPosition = BackgroundMaskOffset;
                            BackgroundMask.transform.SetAsLastSibling();
                        }
                        else
                        {
                            if (BackgroundMask != null)
                            {
                                BackgroundMask.SetActive(false);
                            }
                        }
                        // Order matters: the mask is placed last first, then the area after it so
                        // it draws above the mask, and the finger last of all.
                        curStepItme.GuideButtonArea.SetAsLastSibling();
                        if (IsFingerPlayAnim)
                        {
                            spFinger.transform.SetParent(curStepItme.GuideButtonArea.parent);
                            spFinger.transform.localScale = m_FingerScale;
                            spFinger.transform.localPosition = m_FingerStartPos;
                            // The finger is enlarged to m_FingerScale and tweened with DOTween to
                            // the button; for example, offset (0,-50,0) with the area at (100,0,0)
                            // ends at (100,-50,0), and the scale stays m_FingerScale.
                            spFinger.transform.DOLocalMove(curStepItme.fingerOffect + curStepItme.GuideButtonArea.localPosition, m_FingerAnimTime);
                            spFinger.transform.SetAsLastSibling();
                        }
                        else
                        {
                            spFinger.transform.SetParent(curStepItme.GuideButtonArea.parent);
                            spFinger.transform.localScale = Vector3.one;
                            spFinger.transform.localPosition = curStepItme.fingerOffect + curStepItme.GuideButtonArea.localPosition;
                            spFinger.transform.SetAsLastSibling();
                        }
                        break;
                    case SortIndexType.Canvas:
                        if (curStepItme.isMask)
                        {
                            BackgroundMask.SetActive(true);
                            BackgroundMask.transform.SetParent(CanvasGameobject);
                            BackgroundMask.transform.localScale = Vector3.one;
                            BackgroundMask.transform.localPosition = BackgroundMaskOffset;
                            BackgroundMask.transform.SetAsLastSibling();
                        }
                        else
                        {
                            if (BackgroundMask != null)
                            {
                                BackgroundMask.SetActive(false);
                            }
                        }
                        // Moves the button area under CanvasGameobject so it can sit after the
                        // mask; nothing in this class returns it to its old parent.
                        curStepItme.GuideButtonArea.SetParent(CanvasGameobject);
                        curStepItme.GuideButtonArea.SetAsLastSibling();
                        spFinger.transform.SetParent( CanvasGameobject);
                        spFinger.transform.localScale = Vector3.one;
                        // Only fingerOffect is set here; unless IsFingerPlayAnim is set, Update
                        // adds the area's local position each frame, which works because both now
                        // share CanvasGameobject as parent.
                        spFinger.transform.localPosition =  curStepItme.fingerOffect;
                        spFinger.transform.SetAsLastSibling();
                        break;
                    case SortIndexType.SortOrder:
                        if (curStepItme.isMask)
                        {
                            BackgroundMask.SetActive(true);
                            BackgroundMask.transform.SetParent(CanvasGameobject);
                            BackgroundMask.transform.localScale = Vector3.one;
                            BackgroundMask.transform.localPosition = BackgroundMaskOffset;
                            BackgroundMask.transform.SetAsLastSibling();
                        }
                        else
                        {
                            if (BackgroundMask != null)
                            {
                                BackgroundMask.SetActive(false);
                            }
                        }

                        // The button gets its own overriding Canvas one order above rootCanvas,
                        // plus a GraphicRaycaster so it still takes clicks above the mask; with
                        // rootCanvas at order 10, the button draws at 11 and the finger at 12.
                        Canvas tempCavans = curStepItme.GuideButtonArea.gameObject.AddComponent<Canvas>();
                        tempCavans.gameObject.AddComponent<GraphicRaycaster>();
                        tempCavans.overrideSorting = true;
                    
                        tempCavans.sortingOrder = rootCanvas.sortingOrder + 1;

                        spFinger.transform.SetParent(curStepItme.GuideButtonArea.parent);
                        spFinger.transform.localScale = Vector3.one;
                        spFinger.transform.localPosition = curStepItme.fingerOffect;

                        // The finger's Canvas is reused across steps, and only its order is set
                        // again.
                        tempCavans = spFinger.GetComponent<Canvas>();
                        if (tempCavans == null)
                        {
                            tempCavans = spFinger.AddComponent<Canvas>();
                        }
                        tempCavans.overrideSorting = true;
                        tempCavans.sortingOrder = rootCanvas.sortingOrder + 2;
                        break;
                }
            }
            // Incremented after display, so curStep now points at the following step.
            curStep++;

            return true;
        }
        else
        {
            // Reached on the click after the last step: hides the mask and finger and saves
            // completion.
            isGuid = false;
            Hide();
            setGuideOver();
            return false;
        }
    }

    private void setGuideOver()
    {
        // Writes 1 to the tag's key; TryGuid treats any nonzero value as done.
        if(!IsAlwaysGuid)
        {
            PlayerUtils.Save("isGuide" + tag, 1);
        }
    }

    public void Update()
    {

        // Keeps the finger on the button area each frame, so it tracks layout changes or movement.
        if (spFinger != null && spFinger.activeInHierarchy)
        {
            if (!IsFingerPlayAnim)
            {
                spFinger.transform.localPosition = curStepItme.fingerOffect + curStepItme.GuideButtonArea.localPosition;//手指跟随
            }
        }
    }

    private void Hide()
    {

        if (BackgroundMask != null)
        {
            BackgroundMask.SetActive(false);
        }
        if (spFinger != null)
            spFinger.SetActive(false);

    }

    /// <summary>
    /// Creates the mask from its prefab once, with no parent, and afterwards only reactivates it;
    /// ShowNextStep does the parenting.
    /// </summary>
    private void ShowBackgroundMask()
    {
        if (BackgroundMask == null)
        {
            BackgroundMask = Instantiate(BackgroundMaskPrefab);
        }
        else
        {
            BackgroundMask.SetActive(true);
        }
    }
    private void ShowFinger()
    {
        if (spFinger == null)
        {
            spFinger = Instantiate(spFingerPrefab);
        }
        else
        {
            spFinger.SetActive(true);
        }


    }
    public void OnButtonClicked()//只能响应绑定的按钮事件
    {
        // A GuidOverStep of 0 never matches; with 1, clicking the first step's button saves
        // completion, because curStep is already 1.
        if (GuidOverStep != 0 && GuidOverStep == curStep)
        {
            setGuideOver();
        }

        // Unhooks before the next step is shown, so a button reused by that step is not registered
        // twice.
        curStepItme.GuideButton.onClick.RemoveListener(OnButtonClicked);
        ShowNextStep();
    }

    public bool isGuidFinished()
    {
        // An empty steps list counts as finished at once, so the first ShowNextStep only hides and
        // saves completion.
        if(steps.Count <= curStep)
        {
            return true;
        }

        return false;
    }

    public bool isGuiding()
    {
        return isGuid;
    }

    public void SetEnd()
    {      
        // Putting the finger under the mask lets one SetActive(false) hide both; both objects must
        // already exist, which needs at least one masked step shown.
        spFinger.transform.parent = BackgroundMask.transform;
        BackgroundMask.SetActive(false);
    }


    public bool ShowNextStep(int step)
    {
        // Jumps to step for 0 up to steps.Count - 1; out of range it only hides, leaving curStep
        // and the saved flag unchanged.
        if (step < steps.Count)
        {
            if (curStepItme != null)
            {
                // Removes the pending listener so the skipped step's button no longer advances the
                // guide.
                curStepItme.GuideButton.onClick.RemoveListener(OnButtonClicked);
            }
            curStep = step;
            ShowNextStep();
            return true;
        }
        else
        {
            Hide();
            return false;
        }
    }

    public bool isCurStep(int step)
    {
        // curStep is one past the shown step, so isCurStep(3) is true while steps[2] is on screen.
        return step == curStep;
    }
    
}
