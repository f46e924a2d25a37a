/*
 * Role names as an enum, with implicit values 0, 1 and 2.
 */
using UnityEngine;

public enum RoleNameEnum
{
    warBear ,
    tirger ,
    marsBear ,
}
