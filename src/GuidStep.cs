/*
 * Inspector-serialized settings for one step: target area, button, finger offset, mask flag.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
[Serializable]
public class GuidStep
{
    public RectTransform GuideButtonArea;
    public Button GuideButton;
    public Vector3 fingerOffect = Vector3.zero;
    public bool isMask;
}
