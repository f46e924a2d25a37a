/*
 * Spawns one pooled fish when the player first comes within 110 units, picking a species entry
 * with a 0–99 roll. The spawned fish is placed at this object's pose and its animation is played.
 * Its FishSplineControl gets that entry's path settings, it gets a FishTrigger, and it is
 * registered with FishGameManager. The inspector buttons instead shift a spline so its first point
 * sits on this spawner, for previewing the path.
 */
using UnityEngine;

public class FishSpeciesControl : MonoBehaviour {

    public FishSpeciesData[] fishSpeciesData;

    [HowinInspectorTag("查看路径")]
    [HowinInspectorLabel("自定义序号")]
    [HowinInspectorButton("查看自定义序号路径", "LookSpline99")]
    public int fishDataInd99 = 0;
    [HowinInspectorButton("查看 0 序号路径", "LookSpline0")]
    [HowinInspectorButton("查看 1 序号路径", "LookSpline1")]
    public int fishDataInd = 0;


    [HowinInspectorHide]
    public int fishId;

    [HowinInspectorHide]
    public FishSplineControl splineControl;

    /// <summary>
    /// Cleared in OnEnable, so a spawner that is re-enabled can spawn again the next time the
    /// player comes near.
    /// </summary>
    bool isCreate;


    private void Update()
    {
        if (!isCreate)
        {
            if (Vector3.Distance(PlayerControl.Instance.trans.position, transform.position) < 110)
            {
                isCreate = true;

                Show();        
            }
        }
    }

    private void OnEnable()
    {
        isCreate = false;
    }

    public void Show(FishCreatType creatType = FishCreatType.道路)
    {
        if ((FishAwardLevelManager.instance != null) && FishAwardLevelManager.instance.IsRewardShark())
            return;

        if (fishSpeciesData == null)
            return;

        // Probabilities act as cumulative thresholds checked in order, and the first entry above
        // the roll wins. With 30 and 100, a roll of 0–29 picks entry 0 and 30–99 picks entry 1. If
        // no threshold exceeds the roll, nothing spawns.
        int randomInt = Random.Range(0, 100);
        for (int i = 0; i < fishSpeciesData.Length; i++)
        {
            if (randomInt < fishSpeciesData[i].probability)
            {
                // fishIds is indexed by the current boat type, so each entry lists one fish per
                // boat.
                fishId = fishSpeciesData[i].fishIds[GroundManager.instance.boatType];  
           
                // 根据鱼 ID 从对象池拿鱼回来
                GameObject fish = SpawnManager.Instance.GetSpawnObject(SpawnType.Fish, fishId);
                fish.transform.position = this.transform.position;
                fish.transform.rotation = this.transform.rotation;
                fish.transform.localScale = Vector3.one;
                fish.SetActive(true);

                // 设置动画
                Animation anim = fish.GetComponentInChildren<Animation>();
                if (anim != null)
                    anim.Play(anim.clip.name);     

                // 设置路径
                splineControl = fish.GetComponentInChildren<FishSplineControl>();
                if (splineControl != null)
                {
                    SetSpline(splineControl, fishSpeciesData[i]);

                    splineControl.Show();
                }

                Collider col = fish.GetComponentInChildren<Collider>();

                FishTrigger fishTrigger = col.GetComponent<FishTrigger>();
                // The component is added only when missing, so spawning the same pooled object
                // again does not stack triggers.
                if (fishTrigger == null)
                {
                    fishTrigger = col.gameObject.AddComponent<FishTrigger>();
                }

                fishTrigger.SetFishSpineControl(splineControl, false);

                FishGameManager.instance.AddFish(splineControl);
                // The id and creation type are written after registration and override whatever
                // the pooled object carried before.
                splineControl.fishId = fishId;
                splineControl.creatType = creatType;

                break;
            }
        }
    }

    void SetSpline(FishSplineControl splineControl, FishSpeciesData data)
    {
        splineControl.splineInd = data.splineInd;
        splineControl.posGap = data.posGap;
        splineControl.timeGap = data.timeGap;
        splineControl.delayTimeMin = data.delayTimeMin;
        splineControl.delayTimeMax = data.delayTimeMax;
        splineControl.runDistanc = data.runDistanc;
        splineControl.curveSpeed = data.curveSpeed;
        splineControl.leaveDistanc = data.leaveDistanc;
        splineControl.leaveMin = data.leaveMin;
        splineControl.leaveMax = data.leaveMax;
        splineControl.leaveRotTimeMin = data.leaveRotTimeMin;
        splineControl.leaveRotTimeMax = data.leaveRotTimeMax;
        splineControl.leaveDisTimeMin = data.leaveDisTimeMin;
        splineControl.leaveDisTimeMax = data.leaveDisTimeMax;
        splineControl.leaveDir = data.leaveDir;
    }

    void LookSpline99()
    {
        LookSpline(fishDataInd99);
    }

    void LookSpline0()
    {
        LookSpline(0);
    }
    void LookSpline1()
    {
        LookSpline(1);
    }
    void LookSpline2()
    {
        LookSpline(2);
    }

    void LookSpline(int ind)
    {
        FishSplineManager splineManager = (FishSplineManager)FindObjectOfType(typeof(FishSplineManager));
        if (splineManager == null)
        {
            HowinLog.Error("找不到路径管理器");
            return;
        }
        HowinSpline spline = splineManager.spline[fishSpeciesData[ind].splineInd];
        // Moves the whole spline by the offset between its first control point and this spawner.
        // For example, a first point at (0,0,10) and a spawner at (5,0,30) shift the spline by
        // (5,0,20).
        spline.transform.position += transform.position - spline.transList[0].position;
    }

}
