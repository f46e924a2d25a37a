using UnityEngine;

public enum BulletReceiverOwner
{
    敌人可打击物体,
    /// <summary>
    /// Only this value makes a receiver register as a target for the manager's search methods.
    /// </summary>
    玩家可攻击物体,
}

[System.Serializable]
public class BulletHitEvent : UnityEngine.Events.UnityEvent<BulletInfo> { }
