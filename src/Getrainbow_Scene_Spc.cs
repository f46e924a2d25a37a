/*
 * While enabled, spins a rainbow pickup and bobs it around a base height; on player contact it
 * hides itself and enters the rainbow road with its rainbowID.
 */
using UnityEngine;

public class Getrainbow_Scene_Spc : MonoBehaviour {
    Transform Self;
    public int rainbowID = 0;
    public bool Enabled = false;//启用脚本
    public float pingpongSpeed = 0.1f;//上下摇摆速度
    public float pingpongheight = 0.1f;//上下摇摆幅度
    public AnimationCurve WaterClip;
    public float heigth = 0f;
    //判断水面的高度
    private float TempH = 0;
    public float NowH = 0;
    bool ifOpenSpc = false;
    //初始化
    void Start () {
        //自身
        Self = this.transform;
        NowH = Self.position.y;
	}
	void Update () {
        if (Enabled == true)
        {
            //自身旋转特效
            Self.Rotate(Vector3.up * 50 * Time.deltaTime);
            //自身水面摇晃
            TempH = WaterClip.Evaluate(Time.time * pingpongSpeed) * pingpongheight + heigth;
            // Only y is rebuilt from base NowH plus the curve offset, so bobbing never drifts;
            // e.g. NowH 5, curve 0.5, pingpongheight 0.1, heigth 0 gives y 5.05.
            Self.position = new Vector3(Self.position.x, NowH + TempH, Self.position.z);
        }
	}

    private void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
            return;
        //进入虹空间
        this.gameObject.SetActive(false);
        RainbowManger.instance.EnterRainbowRoad(rainbowID);
    }
}
