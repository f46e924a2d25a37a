/*
 * Keeps the most recently awakened instance behind a static property and switches every object in
 * obj_UIEffect on or off together.
 */
using UnityEngine;

/// <summary>
/// 界面特效显示控制
/// </summary>
public class UIAnimationEffectControl : MonoBehaviour
{
    private static UIAnimationEffectControl _instance;

    [HowinInspectorLabel("选人界面特效")]
    public GameObject[] obj_UIEffect;

    public static UIAnimationEffectControl instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    public void ShowEffect()
    {
        // ShowEffect and HideEffect change only the listed objects, never this component's own
        // GameObject.
        for (int i = 0; i < obj_UIEffect.Length; i++)
        {
            obj_UIEffect[i].SetActive(true);
        }
    }

    public void HideEffect()
    {
        for (int i = 0; i < obj_UIEffect.Length; i++)
        {
            obj_UIEffect[i].SetActive(false);
        }
    }
}
