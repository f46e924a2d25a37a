/*
 * Plays up to two legacy animation clips in turn on this object's Animation component, then
 * destroys the object. Start applies each assigned clip's configured speed and wrap mode, and
 * LateUpdate moves PlayID from 1 to 2 once each clip runs past its end.
 */
using System;
using UnityEngine;

public class NormalCGAnims : MonoBehaviour
{
    [Serializable]
    public class CGAnims2
    {
        public AnimationClip CG1;
        public animValue CG1Value;
        public AnimationClip CG2;
        public animValue CG2Value;
    }

    public CGAnims2 CGAnim;
    public int PlayID;
    Animation Self;

    void Start()
    {
        Self = GetComponent<Animation>();

        AnimSet();
    }

    void AnimSet()
    {
        if (CGAnim.CG1)
        {
            Self[CGAnim.CG1.name].speed = CGAnim.CG1Value.speed;
            Self[CGAnim.CG1.name].wrapMode = CGAnim.CG1Value.wrapMode;
        }
        if (CGAnim.CG2)
        {
            Self[CGAnim.CG2.name].speed = CGAnim.CG2Value.speed;
            Self[CGAnim.CG2.name].wrapMode = CGAnim.CG2Value.wrapMode;
        }
    }

    void LateUpdate()
    {
        // The sequence starts only when PlayID is 1, which this class never sets itself; other
        // values leave it idle.
        if (PlayID == 1 && CGAnim.CG1)
        {
            Self.CrossFade(CGAnim.CG1.name, 0.4f);
            if (Self[CGAnim.CG1.name].normalizedTime > 1)
                PlayID = 2;
        }
        if (PlayID == 2 && CGAnim.CG2)
        {
            Self.CrossFade(CGAnim.CG2.name, 0.2f);
            if (Self[CGAnim.CG2.name].normalizedTime > 1)
                Destroy(gameObject);
        }
    }

}
