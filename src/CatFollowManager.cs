/*
 * Tracks whether the left and right BezierUtil curves are still showing: OnEnable sets both flags
 * true and zeroes the timer on every enable, and each finish callback clears only its own side's
 * flag.
 */
using UnityEngine;
using DG.Tweening;

public class CatFollowManager : MovementBehaviour
{
    /// <summary>
    /// Each Awake overwrites this, so the most recently awakened instance is the one referenced.
    /// </summary>
    public static CatFollowManager instance;

    [HideInInspector] public GameObject cat1;
    [HideInInspector] public GameObject cat2;

    public BezierUtil curveLeft;
    public BezierUtil curveRight;
    public float distance;
    private bool showCurveLfet;
    private bool showCurveRight;
    private float curTime;

    private Vector3 preLeftPos;
    private Vector3 preRightPos;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        showCurveLfet = true;
        showCurveRight = true;
        curTime = 0;
    }

    void OnLeftFinished(BezierUtil bezier)
    {
        showCurveLfet = false;
    }

    void OnRightFinished(BezierUtil bezier)
    {
        showCurveRight = false;
    }

    public void Logic()
    {
    }
}
