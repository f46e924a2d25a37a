/*
 * Stamina push cache kinds: none, free items, or paid items.
 */
using UnityEngine;
using ClientServiceStub;
using MissionSystem;

//推送体力缓存类型
public enum DoublePushState
{
    None = 0,
    FreeItems = 1,
    PayItems = 2
}
