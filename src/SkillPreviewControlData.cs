/*
 * One step of SkillPreviewControl's timeline: at time seconds it sets parmName on the target's
 * cached animator from parmValue, of kind tparm, in every cycle or only the first.
 */
using UnityEngine;
[System.Serializable]
public class SkillPreviewControlData
{
    public float time;
    public GameObject target;
    public parmType tparm;
    public string parmName, parmValue;
    public bool Loop = true;

    [System.NonSerialized, HideInInspector]
    public Animator animator;

    [System.Serializable]
    public enum parmType
    {
        Integer,
        Trigger,
        Float,
        Bool
    }
}
