/*
 * Main UI bottom button flags: Upgrade is 0, Unlock is 1 and Hide is 2.
 */
using UnityEngine;

public enum TypeUIMainBottonFlag
{
    Upgrade = 0,
    Unlock = 1,
    Hide = 2,

}
