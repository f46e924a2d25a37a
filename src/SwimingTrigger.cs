/*
 * Does for swimming what SnowBallTrigger does for snowballs. When the object named "Player"
 * enters, it sets PlayerControl.Instance.isRowing and dispatches a SwimingChangeEvent, once per
 * enable. The first entry on the device, tracked under its own PlayerPrefs key, shows the shake
 * tutorial, and Update hides the tip after three tilts.
 */
using UnityEngine;

public class SwimingTrigger :MonoBehaviour {
    public bool isSwiming = true;
    private bool isEnable = false;
    void OnEnable() {
        isEnable = true;
    }

    void OnDisable() {
        isEnable = false;
    }
    private bool isFirstBalance {
        get {
            return PlayerPrefs.GetInt("isFirstSwim", 0) == 0;
        }
        set {
            // Inverted flag: an absent key means the tutorial has not run yet, and setting false
            // stores 1.
            PlayerPrefs.SetInt("isFirstSwim", (value ? 0 : 1));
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
                DortanorLog.Log("SwimingTrigger:" + isSwiming);
                isEnable = false;
                // Setting rowing before the event is dispatched means listeners already see the
                // new state.
                PlayerControl.Instance.isRowing = isSwiming;
                GameEventDispatcher.dispatcherEvent(this, new SwimingChangeEvent(isSwiming,PlayerControl.Instance));
                if (isFirstBalance) {
                    if (TutorialManager.instance) {
                        TutorialManager.instance.ShowTutorial(Gesture.SHAKE, null);
                        curHoriz = Input.acceleration.x * 2;
                        if (curHoriz == 0)
                            curHoriz = Input.GetAxis("Horizontal");
                        isFirstBalance = false;
                        isTutorial = true;
                    }
                }
                if (!isSwiming) {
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
        // A tilt change above 0.2 counts as a shake and resets the baseline; the third shake hides
        // the tip.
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
