/*
 * Declares the callback UIManager hands to an alert item; it receives the item and a flag.
 */
using DG.Tweening;
using UnityEngine;

public delegate void OnAlertTipFinish(UIAlertItem item, bool isHalf);
