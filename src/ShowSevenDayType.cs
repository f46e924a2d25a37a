/*
 * Seven-day display modes: HideAll is -1, ShowButton is 0 and AutoShowUI is 1.
 */
using UnityEngine;

public enum ShowSevenDayType
{
    HideAll = -1,

    ShowButton = 0,

    AutoShowUI = 1,
}
