/*
 * Controls the mecha display: showing activates this object and the mecha, hiding either destroys
 * the object or deactivates both, and the camera animation is started or cleared through the
 * CameraPlay trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class PushMechaBearShow : MonoBehaviour
{
    public static PushMechaBearShow instance;
    public GameObject m_Mecha;

    public Camera m_Camera;
    public Animator m_CameraAnimator;
    void Awake()
    {
        // Keeps the first registered instance; once that one is destroyed, Unity's null check lets
        // a new one register.
        if (instance == null)
        {
            instance = this;
        }
    }

    public void ShowMechaAnim()
    {
        this.gameObject.SetActive(true);
        m_Mecha.SetActive(true);
    }

    public void HideGameObject(bool _isDestroy)
    {
        if (_isDestroy)
        {
            GameObject.Destroy(this.gameObject);
        }
        else
        {
            this.gameObject.SetActive(false);
            m_Mecha.SetActive(false);
        }
    }

    public void CameraPlayAnim()
    {
        m_CameraAnimator.SetTrigger("CameraPlay");
    }

    public void CameraAnimReset()
    {
        m_CameraAnimator.ResetTrigger("CameraPlay");
    }
}
