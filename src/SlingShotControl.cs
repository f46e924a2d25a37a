/*
 * Holds the player in a slingshot and moves it through two animation steps. letPlayerInto parents
 * the player's transform under playerBones and turns PlayerControl off. Update then calls shot()
 * on input or after waitTime seconds without any. The first shot() fires "StartPlay" and marks the
 * sling ready; the second fires "StartShot" and clears isPlayerInSlingShot, so Update stops.
 * onShotAniOver hands control back and clears isEnable, which blocks all further work until
 * OnEnable runs again.
 */
using UnityEngine;

public class SlingShotControl : MonoBehaviour {
    private bool isPlayerInSlingShot = false;
    private bool isInSlingShotReady = false;
    public Transform playerBones;

    private Transform playerTrans;
    public float waitTime = (3f);
    private Vector3 orignalPos = Vector3.zero;
    private bool isEnable = true;
    private Vector3 orignalQua = Vector3.zero;
    private Transform orignalParent = null;
    private Animator ani;
    // Use this for initialization
    void Start () {
        ani = GetComponent<Animator>();
    }
    /// <summary>
    /// Resets the timer and flags so that a re-enabled slingshot starts again from the pull-back
    /// step.
    /// </summary>
    void OnEnable () {
        curTime = (0f);
        isEnable = true;
        isInSlingShotReady = false;
        isInSlingShotReady = false;
        canShot = false;
    }
    public void onShotAniOver() {
        DortanorLog.Log("onShotAniOver");
        // Guard so that control is handed back only once per enable.
        if (!isEnable)
            return;
        PlayerControl.Instance.characterModelCtrl.playSlingShot(false);
        playerTrans.parent = null;
        PlayerControl.Instance.enabled = true;
        isEnable = false;
        TutorialManager.instance.hideCurTutorialTip();
    }
    private float curTime = (0f);
    private void shot() {
        if (!isEnable)
            return;
        // Restarting the timer makes waitTime count from the latest step. With the default 3
        // seconds, an idle player is pulled back after 3 s and launched 3 s after that.
        curTime = (0f);
        if (!isInSlingShotReady) {
            if (TutorialManager.instance) {
                TutorialManager.instance.inputGesture = Gesture.SLIDE_DOWN;
            }
            slideBehind();
            if (TutorialManager.instance) {
                TutorialManager.instance.ShowTutorial(Gesture.CLICK, null);
            }
        } else {
            ani.SetTrigger("StartShot");
            isPlayerInSlingShot = false;
            if (TutorialManager.instance) {
                TutorialManager.instance.inputGesture = Gesture.CLICK;
            }
        }
    }

    private void letPlayerInto() {
        if (PlayerControl.Instance != null && PlayerControl.Instance.shipsContrl)
            playerTrans = (PlayerControl.Instance.trans);
        // ani is assigned in Start, so a call made before Start leaves the player outside the
        // sling.
        if (playerTrans != (null) && ani != null) {
            PlayerControl.Instance.characterModelCtrl.playSlingShot(true);
            PlayerControl.Instance.enabled = false;
            orignalPos = playerTrans.localPosition;
            orignalQua = playerTrans.localEulerAngles;
            playerTrans.parent = playerBones;
            playerTrans.localPosition = new Vector3(-1.8187f,-0.51287f,-67.615f);
            isPlayerInSlingShot = true;
        }
        if (TutorialManager.instance) {
            TutorialManager.instance.ShowTutorial(Gesture.SLIDE_DOWN, null);
        }
    }
    private void slideBehind() {
        ani.SetTrigger("StartPlay");
        isInSlingShotReady = true;
    }
    void OnTriggerEnter(Collider col) {

    }
    private bool canShot = false;
    private Vector2 tPos = Vector2.zero;
    void Update() {
        if (!isEnable)
            return;
        if (!isPlayerInSlingShot)
            return;
        // In the Windows editor the Up Arrow stands in for the touch gestures; each press advances
        // one step.
        if (Application.platform == RuntimePlatform.WindowsEditor) {
            if (Input.GetKeyDown(KeyCode.UpArrow)) {
                shot();
            }
        } else {
            if (Input.touchCount > 0) {
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Began) {
                    tPos = touch.position;
                } else if (canShot && touch.phase == TouchPhase.Ended) {
                    shot();
                }
                // The drag threshold is a fifth of the screen height, e.g. 216 px on a 1080 px
                // screen. Crossing it once pulls the sling back and sets canShot, so the next
                // touch release launches.
                if (Vector2.Distance(tPos, touch.position) > Screen.height * 0.2f && !canShot) {
                    canShot = true;
                    shot();
                }
            }
        }
        curTime += (Time.deltaTime);
        if (curTime >= (waitTime)) {
            shot();
        }
    }

}
