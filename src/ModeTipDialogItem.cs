/*
 * Serializable pairing of a RectTransform with a string, usable as inspector data.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


[System.Serializable]
public struct ModeTipDialogItem
{
    public RectTransform pos;
    public string text;
}
