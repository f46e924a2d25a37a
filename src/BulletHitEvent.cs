/*
 * A serializable Unity event that carries the BulletInfo of a hit.
 */
using UnityEngine;

[System.Serializable]
public class BulletHitEvent : UnityEngine.Events.UnityEvent<BulletInfo> { }
