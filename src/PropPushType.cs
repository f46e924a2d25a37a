using UnityEngine;

/// <summary>
/// Values follow declaration order, so All is 0 and the default.
/// </summary>
public enum PropPushType
{
	// 同时推送3个道具
    All,    
    
    //仅推送1个道具
    Single,
    
    //不推送道具
    Never,
}
