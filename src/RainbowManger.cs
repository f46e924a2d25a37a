/*
 * Switches the run into and out of a rainbow road through a shared static instance. Entering and
 * exiting both reset the flash state and start the same one-second flash coroutine. After the
 * wait, that coroutine passes the openSpc flag to the ground manager: true after entering, false
 * after exiting.
 */
using UnityEngine;
using System.Collections;

public class RainbowManger : MonoBehaviour {

    public static RainbowManger instance;

    public Material white;
    public int RainbowRoadID = 0;
    public string[] GoldLevels;
    public CameraEffectPlane camPlane;
    float showTime = 0;
    float alpha = 0;
    bool Tempshow = false;
    bool showFlash = false;
    bool canExit = false;
    bool openSpc = false;

    public bool isInRainbow = false;
    public float rainbowDuration=25;

    public  bool Enabled = false;
    void Awake() {
        instance = this;
        canExit = false;
        isInRainbow = false;
        Enabled = false;
    }
    public void EnterRainbowRoad(int rainbowId)
    {
        isInRainbow = true;
        RainbowRoadID = rainbowId;
        alpha = 0;
        openSpc = true;
        Tempshow = false;
        StartCoroutine("ShowWhiteFlash");
        
    }

    public void ExitRainbowRoad() {
        // Exit does nothing unless a rainbow road was entered, so a repeat call grants no extra
        // invincibility.
        if(isInRainbow)
        {
            isInRainbow = false;
            alpha = 0;
            openSpc = false;
            showTime = 0;
            Tempshow = false;
            PlayerControl.Instance.character.healthy.SetInvincible(5f, true);
            GroundManager.instance.groundType = GroundType.Normal;
            StartCoroutine("ShowWhiteFlash");
        }
    }


    IEnumerator ShowWhiteFlash() {
        if (BRAREDORInterface.instance != null)
            BRAREDORInterface.instance.ShowBlankView(3f);

        showFlash = true;
        Enabled = true;
        yield return new WaitForSeconds(1);
        showFlash = false;
        // openSpc is read after the wait, so a call made during that second decides the direction.
        GameControl.instance.groundManger.EnterRainbowRoad(openSpc);
    }
}
