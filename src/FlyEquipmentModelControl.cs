/*
 * Drives a flying-equipment model that has separate UI and in-game animator rigs. Is_Game picks
 * the active rig, and the animator, equipNodeName, transModelMesh and objEffect getters all
 * resolve through it, so Is_Game should be set before they are used. PlayFlyEquipmentUIAnim starts
 * two coroutines: one pulses the show trigger, the other aligns this model's animation time with a
 * role animator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyEquipmentModelControl : MonoBehaviour
{
    #region Field

    public Animator m_UIAnimator;
    public Animator m_GameAnimator;

    public string m_UIEquipNodeName;
    public string m_GameEquipNodeName;

    public Transform m_UIModelMesh;
    public Transform m_GameModelMesh;

    [HowinInspectorLabel("UI上特效")]
    public List<GameObject> objUIEffect;
    [HowinInspectorLabel("游戏内特效")]
    public List<GameObject> objGameEffect;

    #endregion

    #region Property

    private bool m_IsGame = false;
    public bool Is_Game
    {
        get
        {
            return m_IsGame;
        }
        set
        {
            m_IsGame = value;

            // Runs after m_IsGame is stored so objEffect already returns the new mode's list; it
            // only activates that list and leaves the other one as it is.
            SetFlyEffect();

            if (m_IsGame)
            {
                m_UIAnimator.gameObject.SetActive(false);
                m_GameAnimator.gameObject.SetActive(true);
            }
            else
            {
                m_GameAnimator.gameObject.SetActive(false);
                m_UIAnimator.gameObject.SetActive(true);
            }
        }
    }

    public Animator animator
    {
        get
        {
            if (Is_Game)
            {
                return m_GameAnimator;
            }
            else
            {
                return m_UIAnimator;
            }
        }
    }

    public string equipNodeName
    {
        get
        {
            if (Is_Game)
            {
                return m_GameEquipNodeName;
            }
            else
            {
                return m_UIEquipNodeName;
            }
        }
    }

    public Transform transModelMesh
    {
        get
        {
            if (Is_Game)
            {
                return m_GameModelMesh;
            }
            else
            {
                return m_UIModelMesh;
            }
        }
    }

    public List<GameObject> objEffect
    {
        get
        {
            if (Is_Game)
            {
                return objGameEffect;
            }
            else
            {
                return objUIEffect;
            }
        }
    }

    #endregion

    #region Private

    private void SetFlyEffect()
    {
        if (objEffect != null)
        {
            for (int _count = objEffect.Count, i = 0; i < _count; i++)
            {
                objEffect[i].SetActive(true);
            }
        }
    }

    #endregion

    public void PlayFlyEquipmentUIAnim(Animator _roleAnim,int _roleType)
    {
        animator.SetInteger("RoleType",_roleType);
        // Coroutines are started by name, so these strings must match the method names exactly.
        StartCoroutine("StartFlyEquipUIFly");
        StartCoroutine("KeepRoleAndFlyAnim",_roleAnim);
    }

    private IEnumerator StartFlyEquipUIFly()
    {
        // Each yield return 1 waits one frame; the trigger is set, then reset a frame later so it
        // fires once.
        yield return 1;
        animator.SetTrigger("IsShowUIAnim");
        yield return 1;
        animator.ResetTrigger("IsShowUIAnim");
    }

    private IEnumerator KeepRoleAndFlyAnim(Animator _roleAnim)
    {
        yield return 1;
        // Waits until neither the role's nor this animator's base layer is mid-transition, so both
        // report a settled state.
        while (_roleAnim.IsInTransition(0) || animator.IsInTransition(0))
        {
            yield return 1;
        }
        // Restarts this model's current state at the role's normalized time, and Update(0) applies
        // that pose at once without advancing time, keeping the two in step.
        animator.Play(animator.GetCurrentAnimatorStateInfo(0).fullPathHash, 0,_roleAnim.GetCurrentAnimatorStateInfo(0).normalizedTime);
        animator.Update(0);
    }

    public void PlayRandomFly(int id)
    {
        // Sets the parameter on whichever rig Is_Game currently selects.
        animator.SetInteger("FlyRandomAni_Id",id);
    }
}
