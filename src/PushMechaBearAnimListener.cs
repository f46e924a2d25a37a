/*
 * Forwards calls to the mecha bear purchase page: plays its one-shot sound and toggles the page's
 * shoot effects, doing nothing while no PushMechaBear instance is registered.
 */
using UnityEngine;
using UnityEngine.UI;

public class PushMechaBearAnimListener : MonoBehaviour
{
    public void PlayMechaMusic()
    {
        MusicManager.PlayOneShotUI(MusicManager.instance.m_PushMechaBear,true,0);
    }

    public void ShowShootEffect()
    {
        if (PushMechaBear.instance != null)
        {
            PushMechaBear.instance.ShowShootEffect();
        }
    }
    public void HideShootEffect()
    {
        if (PushMechaBear.instance != null)
        {
            PushMechaBear.instance.HideShootEffect();
        }
    }
}
