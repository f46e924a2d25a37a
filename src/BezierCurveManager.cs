/*
 * Exposes one scene-wide holder of a BezierUtil array through a static accessor that Awake
 * assigns.
 */
using UnityEngine;

public class BezierCurveManager : MonoBehaviour
{
    private static BezierCurveManager instance;

    public BezierUtil[] bezier;

    void Awake()
    {
        instance = this;
    }

    public static BezierCurveManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Before Awake has run, finds the object by its hierarchy path instead.
                instance = GameObject.Find("Managers/BezierCurveManager").GetComponent<BezierCurveManager>();
            }

            return instance;
        }
    }
}
