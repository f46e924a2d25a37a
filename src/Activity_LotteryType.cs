/*
 * Numbers the lottery activity kinds: normal, advanced, and advanced free.
 */
using UnityEngine;
using ValbeVo.FF;

//活动类型
public enum Activity_LotteryType
{
    Normal = 1,
    Advanced = 2,
    Advance_Free = 3
}
