/*
 * Gives static access to the canvas of the UIHelpGetCanvas that woke last.
 */
using UnityEngine;

public class UIHelpGetCanvas : MonoBehaviour {
    public static UIHelpGetCanvas instance;
    public Canvas m_Canvas;

    void Awake()
    {
        instance = this;
    }

    public static Canvas GetCanvas()
    {
        return instance.m_Canvas;
    }
}
