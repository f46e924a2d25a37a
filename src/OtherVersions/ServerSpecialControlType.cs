/*
 * Server control categories, with implicit values 0 through 7 in declaration order.
 */
using UnityEngine;

public enum ServerSpecialControlType
{

    剧情,
    角色,
    宠物,
    武器,
    礼包,
    声音,
    其他,
    坐骑
}
