/*
 * Shows gesture hints during the tutorial. ShowWithDuration stores the wait and click target, then
 * starts Show by name; Show hides all hint panels and activates the one for the gesture, kept in
 * cur. Click only raises showClick and End may open a role dialog. The coroutine then only waits,
 * leaving the panel up until Hide runs again. ShowTip sets the hint text and records the tip
 * state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Spine.Unity;
using DG.Tweening;

public class TutorialUI : IptvPanel
{
    public static TutorialUI instance;

    public GameObject leftPanel;

    public GameObject rightPanel;

    public GameObject upPanel;

    public GameObject downPanel;

    public GameObject riderPanel;

    public GameObject darkPanel;

    public GameObject cur;

    public GameObject clickTarget;

    private float duration;

    private Camera mainCamera;

    public Text contentLabel;

    public bool showClick = false;

    private bool showTip = false;

    private float showTipTime = 0;

    private Vector3 clickPos;

    void Start()
    {
        // Assigned in Start, so code reading instance before this object's first frame sees null
        // or an earlier panel.
        instance = this;
    }

    public override void OnEnable()
    {
        base.OnEnable();

        mainCamera = Camera.main;

        showClick = false;
        // Hide runs on every enable, so no hint carries over from an earlier opening.
        Hide();
    }

    int type=0;

    int path=0;
    public void SetData(int _type, int _path)
    {
        type = _type;
        path = _path;
    }

    public void ShowWithDuration(Gesture id = Gesture.Left, GameObject _clickTarget = null, float _duration = 2)
    {
        duration = _duration;
        clickTarget = _clickTarget;
        // Started by name, so StopCoroutine("Show") can end it; a second call while one runs
        // starts another instead of replacing it.
        StartCoroutine("Show", id);
    }

    public IEnumerator Show(Gesture id)
    {
        Hide();

        switch (id)
        {
            case Gesture.Left:
                ShowLeft();
                break;
            case Gesture.Right:
                ShowRight();
                break;
            case Gesture.Click:
                ShowClick();
                break;
            case Gesture.Up:
                ShowUp();
                break;
            case Gesture.Down:
                ShowDown();
                break;
            case Gesture.Dark:
                ShowDark();
                break;
            case Gesture.Slingshot_1:
                ShowSlingshot(1);
                break;
            case Gesture.SlingShot_2:
                ShowSlingshot(2);
                break;
            case Gesture.MeshRoom:
                ShowMeshRoom();
                break;
            case Gesture.River:
                ShowRiver();
                break;
            case Gesture.End:
                showRoleDialogOnGuidEnd();
                break;
        }
        yield return new WaitForSeconds(duration);
    }

    private void showRoleDialogOnGuidEnd()
    {
        string str = ModelLevelManager.instance.getModelLevelMessage(1).DialogStringsOnBegin;
        // Opens only when level 1's begin text is non-empty and RoleDialogUI_Guid allows it for 1.
        if (!string.IsNullOrEmpty(str) && RoleDialogUI_Guid.getIsShow(1))
        {
            RoleDialogUI_Guid.ShowRoleDialog(str);
        }
    }

    public void ShowLeft()
    {
        cur = leftPanel;
        cur.SetActive(true);
    }

    public void ShowRight()
    {
        cur = rightPanel;
        cur.SetActive(true);
    }

    public void ShowUp()
    {
        cur = upPanel;
        cur.SetActive(true);
    }

    public void ShowDown()
    {
        cur = downPanel;
        cur.SetActive(true);
    }

    public void ShowDark()
    {
        cur = darkPanel;
        cur.SetActive(true);
    }

    public void ShowMeshRoom()
    {
    }

    public void ShowRiver()
    {
        // River hints reuse riderPanel.
        cur = riderPanel;
        cur.SetActive(true);
    }

    public void ShowSlingshot(int step)
    {
        // Steps other than 1 and 2 show nothing, because Show has already hidden every panel.
        switch (step)
        {
            case 1:
                ShowDown();
                break;
            case 2:
                ShowUp();
                break;
        }
    }

    public void ShowClick()
    {
        showClick = true;
    }

    /// <summary>
    /// Leaves showClick and clickTarget as they are.
    /// </summary>
    public void Hide()
    {
        leftPanel.SetActive(false);

        rightPanel.SetActive(false);

        upPanel.SetActive(false);

        downPanel.SetActive(false);

        darkPanel.SetActive(false);

        riderPanel.SetActive(false);
    }

    public void ShowTip(string tipString,float time)
    {
        showTip = true;
        contentLabel.text = tipString;
        // Only the label is applied here; the flag and time are just stored.
        showTipTime = time;
    }
}
