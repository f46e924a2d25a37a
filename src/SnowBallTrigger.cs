/*
 * Switches the player into or out of snowball mode when the object named "Player" enters this
 * trigger. It dispatches a SnowBallChangeEvent carrying scaleSize and rollSpeed, and does this
 * once per enable. The first time this happens on the device, it shows the shake tutorial, and
 * Update hides the tip after three tilts. OnEnable shows or hides the hierarchy's renderers to
 * match isSnowBall.
 */
using UnityEngine;

public class SnowBallTrigger :MonoBehaviour {
    public bool isSnowBall = true;
    public float scaleSize = 2f;
    public float rollSpeed = 1f;
    private bool isEnable = false;
    void OnEnable() {
        isEnable = true;
        activeChildRender(transform, isSnowBall);
    }
    /// <summary>
    /// Walks the hierarchy depth-first. Each transform with a MeshRenderer or SkinnedMeshRenderer
    /// has both the renderer and its GameObject switched to isShow.
    /// </summary>
    private void activeChildRender(Transform tr, bool isShow) {
        if (tr.GetComponent<MeshRenderer>() != null) {
            tr.GetComponent<MeshRenderer>().enabled = isShow;
            tr.GetComponent<MeshRenderer>().gameObject.SetActive(isShow);
        }
        if(tr.GetComponent<SkinnedMeshRenderer>() != null) {
            tr.GetComponent<SkinnedMeshRenderer>().enabled = isShow;
            tr.GetComponent<SkinnedMeshRenderer>().gameObject.SetActive(isShow);
        }
        for(int i = 0; i < tr.childCount; i++) {
            activeChildRender(tr.GetChild(i), isShow);
        }
    }
    void OnDisable() {
        isEnable = false;
    }
    /// <summary>
    /// Stored inverted: a missing key reads as 0, so the tutorial counts as not yet shown, and
    /// assigning false writes 1.
    /// </summary>
    private bool isFirstBalance {
        get {
            return PlayerPrefs.GetInt("isFirstSnowBall", 0) == 0;
        }
        set {
            PlayerPrefs.SetInt("isFirstSnowBall", (value ? 0 : 1));
        }
    }

    private bool isTutorial = false;
    private float curHoriz = 0f;
    private int shakeCount = 0;

    void OnTriggerEnter(Collider col) {
        if (!isEnable)
            return;
        if (col.CompareTag("Player")) {
            if (col.gameObject.name == "Player") {
                DortanorLog.Log("SnowBallTrigger:" + isSnowBall);
                isEnable = false;
                GameEventDispatcher.dispatcherEvent(this, new SnowBallChangeEvent(isSnowBall,scaleSize,rollSpeed, PlayerControl.Instance));
                if(isFirstBalance) {
                    if(TutorialManager.instance) {
                        TutorialManager.instance.ShowTutorial(Gesture.SHAKE, null);
                        // Baseline tilt for counting shakes. The Horizontal axis is used when the
                        // doubled accelerometer x is exactly 0.
                        curHoriz = Input.acceleration.x * 2;
                        if (curHoriz == 0)
                            curHoriz = Input.GetAxis("Horizontal");
                        isFirstBalance = false;
                        isTutorial = true;
                    }
                }
                // Leaving snowball mode hides whatever tip is showing.
                if(!isSnowBall) {
                    TutorialManager.instance.hideCurTutorialTip();
                }
            }
        }
    }

    void Update() {
        if (!isTutorial)
            return;
        float axisX = Input.acceleration.x * 2;
        if (axisX == 0)
            axisX = Input.GetAxis("Horizontal");
        // Each move of more than 0.2 from the last baseline counts as one shake and becomes the
        // new baseline. For example, readings of 0.3, 0 and 0.25 from a baseline of 0 give three
        // shakes and hide the tip.
        if (Mathf.Abs(axisX - curHoriz) > 0.2f) {
            shakeCount++;
            curHoriz = axisX;
            if (shakeCount > 2) {
                if (TutorialManager.instance) {
                    TutorialManager.instance.hideCurTutorialTip();
                    isTutorial = false;
                }
            }
        }
    }
}
