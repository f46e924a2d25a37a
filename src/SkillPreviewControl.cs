/*
 * Plays a looping animation preview of a skill. It spawns extra prefabs, sets up a role model and
 * a second model, then runs a timeline of animator parameter changes from datas. Enabling the
 * object calls Init, which prepares both models and calls Reset to restart the clock. Update fires
 * each entry whose time falls inside the span since the previous frame, and starts a new cycle
 * once resetTime is reached. A weapon item is instead attached by the SetWeapon coroutine to a
 * named bone of the role model, once that bone exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class SkillPreviewControl : MonoBehaviour
{
    /// <summary>
    /// -1 makes Init use RoleManager's current role ID.
    /// </summary>
    public int roleID = -1;
    public int otherID = 930;
    public UIModelHelper roleModel;
    public UIModelHelper otherModel;


    [HideInInspector, SerializeField] public List<SkillPreviewControlData> datas = new List<SkillPreviewControlData>();

    [SerializeField] public List<ToLoadPrefab> toLoadPrefabList;
    [System.Serializable]
    public struct ToLoadPrefab
    {
        public GameObject obj;
        public Vector3 pos;
        public Vector3 rotation;
    }

    [DortanorInspectorLabel("人物拿武器的骨骼名称")]
    public string WeaponBoneOnRole;

    [DortanorInspectorButton("初始化运行","InitAndRun")]
    public bool ForDebug = false;

    /// <summary>
    /// Cycle length in seconds. At 0 or below the timeline plays once and the clock keeps running.
    /// </summary>
    public float resetTime = 10;

    float curTime = 0;
    /// <summary>
    /// Start of the span checked by Update. Reset sets it to -1 so entries at time 0 fire on the
    /// first frame.
    /// </summary>
    float preTime = -1;

    bool isUpdate = false;

    /// <summary>
    /// Completed cycles. Entries with Loop false fire only while this is 0.
    /// </summary>
    int LoopCycle = 0;

    public AudioSource _skillPreviewAudio;
    public GameObject bulletAudiosParent;      //粒子音效父类，音效Path名和抓取的AudiosourceMixer里名字的包含关系
    public GameObject monsterAudiosParent;     //同上 怪物的

    void InitAndRun()
    {
        Init(this.otherID, this.roleID == -1 ? RoleManager.instance.curRoleID : this.roleID);
    }

    public void Awake()
    {
        // Each listed prefab is instantiated once, as a child of this object at its stored local
        // position and Euler rotation.
        if (toLoadPrefabList != null)
        {
            Transform tf;
            foreach (var v in toLoadPrefabList)
            {
                tf = Instantiate(v.obj).transform;
                tf.parent = this.transform;
                tf.localPosition = v.pos;
                tf.localRotation = Quaternion.Euler(v.rotation);
            }
        }
    }

    private float startTime;

    public void OnEnable()
    {
        Init(this.otherID, this.roleID == -1 ? RoleManager.instance.curRoleID : this.roleID);
    }

    void Init(int otherID, int roleID)
    {
        // In the editor outside play mode, e.g. from the inspector button, nothing is set up.
        if (Application.isEditor)
        {
            if (!Application.isPlaying)
            {
                return;
            }
        }

        if (roleModel && roleModel.gameObject.activeInHierarchy)
        {
            roleModel.init(roleID, false, false, false, -100);
            var an = roleModel.transform.GetChild(0).GetChild(0).GetComponent<Animator>();
            // Idle_Ani_Id is the role ID minus 99, e.g. role 101 gives 2.
            an.SetInteger("Idle_Ani_Id", roleID - 99);
            an.SetInteger("playerId", roleID);
        }
        if (otherModel && otherModel.gameObject.activeInHierarchy)
        {
            if ((ItemManager.instance.GetItem(otherID).tag == "weapon"))
            {
                // Stops a SetWeapon loop left from an earlier enable, so only one coroutine
                // attaches the weapon.
                StopAllCoroutines();
                StartCoroutine(SetWeapon());
            }
            else
            {
                otherModel.init(otherID, false, false, false, -100);
                if (otherID == 933)
                {
                    var ttt = otherModel.m_model.transform.GetChild(0).FindChild("Xiong");
                    if (ttt != null)
                    {
                        var leng = datas.Count;
                        // Points the last three timeline entries at the found child, e.g. indexes
                        // 4 to 6 when there are 7, so datas must hold at least three entries.
                        for (var i = leng - 3; i < leng; i++)
                        {
                            datas[i].target = ttt.gameObject;
                        }
                    }
                }
            }
        }
        // Each Init restarts the cycle count, so entries with Loop false play again after
        // re-enabling.
        LoopCycle = 0;
        Reset();
    }

    public IEnumerator SetWeapon()
    {
        // Cleared first, so the loop below can tell whether the bone has been found on this run.
        otherModel.m_modelParent = null;
        while (true)
        {
            var tarArr = roleModel.GetComponentsInChildren<Transform>();
            for (int i = 0; i < tarArr.Length; i++)
            {
                if (tarArr[i].name == WeaponBoneOnRole)
                {
                    otherModel.m_modelParent = tarArr[i];
                    break;
                }
            }
            // No child has the bone name yet, so the search repeats next frame. The coroutine
            // keeps waiting until such a child appears.
            if (!otherModel.m_modelParent)
            {
                yield return null;
                continue;
            }
            otherModel.init(otherID, false, false, false, -100);
            break;
        }
    }

    void Update()
    {
        if (!isUpdate)
        {
            return;
        }
        curTime = Time.time - startTime;

        foreach (var v in datas)
        {
            // Found once and cached on the entry: the target's own Animator, or for a
            // UIModelHelper target the Animator two children down, the same path used for the role
            // model.
            if (v.animator == null)
            {
                v.animator = v.target.GetComponent<Animator>();
                if (v.animator == null && v.target.GetComponent<UIModelHelper>() != null)
                {
                    v.animator = v.target.transform.GetChild(0).GetChild(0).GetComponent<Animator>();
                }
            }
            if (v.animator != null)
            {
                // An entry fires when its time lies in (preTime, curTime], so at most once per
                // cycle. E.g. preTime 2.48 and curTime 2.51 fire an entry at 2.5.
                if ((v.Loop || LoopCycle == 0) && ( v.time > preTime && v.time <= curTime))
                {
                    switch (v.tparm)
                    {
                        case SkillPreviewControlData.parmType.Integer:
                            // Values are parsed with the invariant culture, so floats use a dot,
                            // e.g. "0.5". A malformed value throws.
                            v.animator.SetInteger(v.parmName, int.Parse(v.parmValue, CultureInfo.InvariantCulture));
                            break;
                        case SkillPreviewControlData.parmType.Trigger:
                            v.animator.SetTrigger(v.parmName);
                            break;
                        case SkillPreviewControlData.parmType.Float:
                            v.animator.SetFloat(v.parmName, float.Parse(v.parmValue, CultureInfo.InvariantCulture));
                            break;
                        case SkillPreviewControlData.parmType.Bool:
                            v.animator.SetBool(v.parmName, bool.Parse(v.parmValue));
                            break;
                    }
                }
            }
        }
        preTime = curTime;

        // Once curTime reaches resetTime, e.g. 10 seconds, the next cycle begins.
        if (resetTime > 0 && resetTime <= curTime)
        {
            LoopEndReset();
        }
    }

    public void LoopEndReset()
    {
        LoopCycle++;
        Reset();
    }

    void Reset()
    {
        // Also turns Update on, which does nothing before the first Init.
        preTime = -1;
        curTime = 0;
        startTime = Time.time;
        isUpdate = true;
    }
}
